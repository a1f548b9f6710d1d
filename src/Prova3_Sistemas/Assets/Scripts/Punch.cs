/*
 * On hitting a Pedra-tagged object, disables its collider, plays its Explosion animation and the
 * Explosion object's sound; other tags are ignored.
 */
using UnityEngine;

public class Punch : MonoBehaviour
{
    #region Interface Methods
    public void KillMe() {
        Destroy(this.gameObject);
    }
    #endregion Interface Methods
    #region Collision Methods
    void OnCollisionEnter2D(Collision2D obstacle) {
        Debug.Log("Collision");
        if(obstacle.gameObject.tag == "Pedra") {
            // This also keeps the rock from later hitting the player.
            obstacle.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            obstacle.gameObject.GetComponent<Animator>().Play("Explosion");
            GameObject.Find("Explosion").GetComponent<AudioSource>().Play();

        }
    }
    #endregion Collision Methods
}
