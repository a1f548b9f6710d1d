// The example does the host's part: builds each scene in code and plays it from typed input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example {
    #region Scenes
    static string scene;
    /// <summary>
    /// Set when Application.quitting fires and read by Main's loop; nothing here clears it, so a
    /// test that quits must reset it.
    /// </summary>
    public static bool quit;
    static GameManager manager;
    static Player player;

    /// <summary>
    /// Runs on first use of any Example member, such as Load, so LoadScene has a build callback
    /// before it destroys the old objects and calls it.
    /// </summary>
    static Example() {
        SceneManager.build = Build;
        Application.quitting += () => quit = true;
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    // Prefabs live outside the scene.
    static GameObject Prefab<T>(string tag) where T : Component, new() {
        var prefab = Add<T>(tag).gameObject;
        prefab.tag = tag;
        prefab.AddComponent<BoxCollider2D>();
        // Out of Engine.objects, the prefab is not found by name or tag, gets no Start, Update or
        // collision, and survives the next LoadScene; only its Instantiate copies act.
        Engine.objects.Remove(prefab);
        return prefab;
    }

    static void Build(string name) {
        scene = name;
        // StartScreen, Credits and any other name but Tutorial and Game get one object named Menu,
        // which Run's click command looks up.
        if (name == "Tutorial")
            Add<QuitTutorial>(name);
        else if (name != "Game")
            Add<Menu>("Menu");
        else
            BuildGame();
    }

    static void BuildGame() {
        manager = Add<GameManager>("GameManager");
        manager.GUIScore = Add<Text>("Score");
        manager.GUIGameOverScore = Add<Text>("GameOverScore");
        manager.cachoeira = Prefab<ObstacleMovement>("Cachoeira");
        manager.pedra = Prefab<ObstacleMovement>("Pedra");
        // At Engine.step 0.02, the Explosion state reaches 0.5 after about 25 ticks and then sends
        // KillMe to the rock.
        manager.pedra.AddComponent<Animator>().clip = ("Explosion", 0.5f, "KillMe");
        player = Add<Player>("Player");
        var body = player.gameObject;
        body.AddComponent<BoxCollider2D>();
        player.animator = body.AddComponent<Animator>();
        AudioSource Sound() => body.AddComponent<AudioSource>();
        (player.ASChanneling, player.ASBlocking, player.ASPunch, player.ASHit) = (Sound(), Sound(), Sound(), Sound());
        player.shield = Add<SpriteRenderer>("Shield");
        player.bar1 = Add<Slider>("Bar1").gameObject;
        player.bar2 = Add<Slider>("Bar2").gameObject;
        player.bar3 = Add<Slider>("Bar3").gameObject;
        // Reaches ahead, so a rock meets it first; its clip plays from the start.
        player.punchObj = Prefab<Punch>("Punch");
        // Boxes overlap when twice the x distance is under the summed widths: with a rock 1 wide,
        // that is within 3.5 units.
        player.punchObj.GetComponent<BoxCollider2D>().size = new Vector2(6, 1);
        // State "" is the Animator's initial state, so timing starts on creation and KillMe comes
        // after about 15 frames.
        player.punchObj.AddComponent<Animator>().clip = ("", 0.3f, "KillMe");
        for (int i = 1; i <= 7; i++)
            new GameObject("Life_" + i);
        Add<Animator>("GameOverScreen");
        Add<AudioSource>("Explosion");
        Add<BackgroundLoop>("Background").gameObject.AddComponent<Image>();
        Add<ParallaxLoop>("Parallax");
    }
    #endregion Scenes
    #region Commands
    public static void Load(string name) => SceneManager.LoadScene(name);

    // press KEY, release KEY, click NAME: then a frame; wait N: N frames.
    public static string Run(string line) {
        var words = line.Split();
        // Keys parse case-blind, so p gives KeyCode.P; Frame clears both sets at its end, so the
        // key counts for the next frame only.
        if (words[0] is "press" or "release")
            (words[0] == "press" ? Input.down : Input.up).Add(Enum.Parse<KeyCode>(words[1], true));
        if (words[0] == "click")
            (GameObject.Find("Menu") ?? GameObject.Find("GameManager"))?.SendMessage(words[1]);
        // Only wait sets the count: wait 3 runs three frames, wait 0 none, any other command one.
        for (int n = words[0] == "wait" ? int.Parse(words[1]) : 1; n > 0; n--)
            Engine.Frame();
        // Mantra is bar1's slider value to one decimal; rocks and waterfalls count by tag, which
        // leaves out the prefabs.
        return scene != "Game" ? scene : $"Game, {manager.GUIScore.text}, mantra {player.bar1.GetComponent<Slider>().value:0.0}, "
            + $"lives {Enumerable.Range(1, 7).Count(i => GameObject.Find("Life_" + i) != null)}, shield {player.shield.color == Color.white}, "
            + $"rocks {GameObject.FindGameObjectsWithTag("Pedra").Length}, waterfalls {GameObject.FindGameObjectsWithTag("Cachoeira").Length}, game over {GameObject.Find("GameOverScreen").GetComponent<Animator>().GetBool("gameOver")} {manager.GUIGameOverScore.text}";
    }

    static void Main() {
        Load("StartScreen");
        for (string line; !quit && (line = Console.ReadLine()) != null;)
            Console.WriteLine(Run(line));
    }
    #endregion Commands
}
