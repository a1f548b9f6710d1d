// One test a job of the game, played through the example.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example;

public class JobsTest {
    /// <summary>
    /// Runs the lines in turn and keeps only the last report.
    /// </summary>
    static string Play(params string[] lines) => lines.Aggregate("", (_, line) => Run(line));
    static GameObject Find(string name) => GameObject.Find(name);

    static void Place(bool rock) {
        var manager = Find("GameManager").GetComponent<GameManager>();
        // The copy joins the scene at once, since Instantiate builds a new GameObject that
        // registers itself in Engine.objects.
        Object.Instantiate(rock ? manager.pedra : manager.cachoeira, new Vector3(3, 0, 0), Quaternion.identity);
    }

    [Fact]
    public void MenuLoadsScenesAndQuits() {
        Load("StartScreen");
        Assert.Equal("Credits", Run("click Credits"));
        Assert.Equal("StartScreen", Run("click Back"));
        Run("click Quit");
        Assert.True(quit);
        // quit is static and shared by every test, so it is cleared before the Play click is
        // checked.
        quit = false;
        Assert.Equal("Tutorial", Run("click Play"));
    }

    [Fact]
    public void TutorialEndsOnAnyKey() {
        Load("Tutorial");
        Assert.StartsWith("Game", Run("press p"));
    }

    [Fact]
    public void ScoreGrowsHalfAStep() {
        Load("Game");
        // After ten frames both the score text and the game over score end in 5.
        Assert.Matches("Score: 5,.* 5$", Run("wait 10"));
    }

    [Fact]
    public void ObstaclesComeEveryTwoToFiveSecondsAndLeave() {
        Load("Game");
        int frames = 1;
        while (Run("wait 1").Contains("rocks 0, waterfalls 0") && frames++ < 300) { }
        // At 0.02 s a frame, 100 to 250 frames is two to five seconds.
        Assert.InRange(frames, 100, 250);
        var obstacle = Find("Pedra") ?? Find("Cachoeira");
        Run("wait 1");
        Assert.Equal(31.9f, obstacle.transform.position.x, 3);
        Run("wait 645");
        // A destroyed object equals null, so this checks the obstacle was destroyed within those
        // 645 frames.
        Assert.True(obstacle == null);
    }

    [Fact]
    public void ChannelRaisesMantraUpToThirty() {
        Load("Game");
        Assert.Contains("mantra 21.0", Play("press Q", "wait 20", "press Space", "wait 5"));
        Assert.Contains("mantra 30.0", Run("wait 100"));
    }

    [Fact]
    public void BlockStopsWaterfallsUntilReleasedOrMantraRunsOut() {
        Load("Game");
        Place(false);
        Assert.Contains("mantra 22.0, lives 7, shield True", Play("press W", "wait 40"));
        Assert.Contains("shield False", Play("release W", "wait 1"));
        Assert.Contains("mantra 0.0, lives 7, shield False", Play("press O", "wait 200"));
    }

    [Fact]
    public void PunchExplodesARockAndNeedsTenMantra() {
        Load("Game");
        Place(true);
        Assert.Contains("mantra 20.0", Play("press Q", "press P", "wait 5"));
        // The stub's Play only sets isPlaying, so this checks the explosion sound was started.
        Assert.True(Find("Explosion").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("lives 7, shield False, rocks 0", Run("wait 30"));
        Assert.Contains("mantra 0.0", Play("press Q", "wait 20", "press Q", "wait 20", "press Q"));
    }

    [Fact]
    public void HitsTakeLivesUntilGameOver() {
        Load("Game");
        Place(false);
        Assert.Contains("lives 6", Run("wait 25"));
        // Find gives null for a destroyed Life_7, so the first hit took the highest-numbered life.
        Assert.True(Find("Life_7") == null && Find("Player").GetComponent<Player>().ASHit.isPlaying);
        var line = "";
        for (int i = 0; i < 2500 && !line.Contains("over True"); i++)
            line = Run("wait 1");
        // The score stays, and no obstacle but the one already waited for.
        var over = line.Split(", m")[0] + ".* lives 0, shield False, rocks (0, waterfalls [01]|1, waterfalls 0), game over True";
        // The score part of the game over line, up to ", m", must stay the same for 450 more
        // frames.
        for (int i = 0; i < 450; i++, line = Run("wait 1"))
            Assert.Matches(over, line);
    }

    [Fact]
    public void GameOverButtonsRestartOrLeave() {
        Load("Game");
        // Within one frame of the click the score reads 0 again, though 50 frames had raised it.
        Assert.Contains("Score: 0,", Play("wait 50", "click Play"));
        Assert.Equal("StartScreen", Run("click Quit"));
    }

    [Fact]
    public void BackgroundAndParallaxScrollAndWrap() {
        Load("Game");
        Run("wait 150");
        // Checked to two decimals after 150 frames, three seconds.
        Assert.Equal(0.5f, Find("Background").GetComponent<Image>().material.mainTextureOffset.x, 2);
        Run("wait 175");
        Assert.InRange(Find("Parallax").transform.position.x, 31.4f, 32f);
    }
}
