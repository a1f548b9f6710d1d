/*
 * Reads the keyboard for three actions that share one mantra meter: holding Space channels to
 * refill it, holding W or O blocks and drains it, and Q or P spends 10 on a punch object. Update
 * starts and ends actions and mirrors the meter on three sliders, FixedUpdate applies the gain or
 * drain, and collisions with obstacles take away life icons until GameOver is sent to the
 * GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    #region Private Attributes
    /// <summary>
    /// Also names the next icon to destroy: the first hit removes Life_7, the seventh Life_1, and
    /// the eighth, with lifes at 0, triggers GameOver.
    /// </summary>
    private int lifes = 7;
    private bool channeling = false;
    private float maxMantra = 30;
    private float mantra = 30;
    private bool blocking = false;
    
    #endregion Private Attributes
    #region Public Variables
    public GameObject punchObj;
    private GameObject punchInstance;
    public GameObject bar1;
    public GameObject bar2;
    public GameObject bar3;


    public Animator animator;

    public AudioSource ASChanneling;
    public AudioSource ASBlocking;
    public AudioSource ASPunch;
    public AudioSource ASHit;
    public SpriteRenderer shield;
    #endregion Public Variables
    #region Unity Inits/Updates
    
    // Update is called every frame
    void Update()
    {
        // A destroyed punch object compares equal to null in Unity, so actions unlock once it is
        // gone.
        if(!channeling && !blocking && punchInstance == null) { //To protect fast transfer from state (e.g.:  channeling to punching)
            if(Input.GetKeyDown(KeyCode.Space)) {
                channeling = true;
                animator.SetBool("Channeling", channeling);
                ASChanneling.Play();
            }
            else if(Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.O)) {
                blocking = true;
                animator.SetBool("Blocking", blocking);
                ASBlocking.Play();
            }
            else if(Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.P)) {
                // A full meter of 30 allows three punches before channeling again.
                if(mantra >= 10 && punchInstance == null) {
                    mantra -= 10;
                    animator.SetTrigger("Punch");
                    ASPunch.Play();
                    punchInstance = Instantiate(punchObj, transform.position , Quaternion.identity);
                }
            }
        }
        if(Input.GetKeyUp(KeyCode.Space)) {
            channeling = false;
            animator.SetBool("Channeling", channeling);
        }
        else if(Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.O)) {
            blocking = false;
            animator.SetBool("Blocking", blocking);
        }
        //Updater Progress bars
        bar1.GetComponent<Slider>().value = mantra;
        bar2.GetComponent<Slider>().value = mantra;
        bar3.GetComponent<Slider>().value = mantra;
    }
    void FixedUpdate() {
        if(channeling && mantra < maxMantra) {
            mantra += 0.2f;
        }
        // Blocking ends by itself when the meter is empty, even with the key still held.
        if(blocking) {
            shield.color = Color.white;
            if(mantra > 0) {
                mantra -= 0.2f;
            }
            else {
                blocking = false;
                animator.SetBool("Blocking", blocking);
            }
        }
        else {
            shield.color = Color.clear;
        }
        mantra = Mathf.Clamp(mantra, 0, maxMantra);

    }
    #endregion Unity Inits/Updates
    #region Collision Methods
    void OnCollisionEnter2D(Collision2D obstacle) {
        // Since && binds tighter than ||, a Pedra hit always counts, while a Cachoeira hit is
        // ignored during blocking.
        if(obstacle.gameObject.tag == "Pedra" || obstacle.gameObject.tag == "Cachoeira" && !blocking) {
            // Disabling the collider stops the same obstacle from hitting again.
            obstacle.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            ASHit.Play();
            //Life points
            if(lifes > 0) {
                Destroy(GameObject.Find("Life_" + lifes));
                lifes--;
            }
            //GameOver
            else {
                GameObject.Find("GameManager").SendMessage("GameOver");
            }
        }
    }
    #endregion Collision Methods
}
