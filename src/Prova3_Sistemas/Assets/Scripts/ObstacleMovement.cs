/*
 * Slides an obstacle left by speed units each physics step and destroys it once it passes x = -32.
 */
using UnityEngine;

public class ObstacleMovement : MonoBehaviour
{
    #region Private Attributes
    private float maxPosition = -32;
    #endregion Private Attributes
    #region Public Attributes
    public float speed = 0.1f;
    #endregion Public Attributes
    #region Init / Update
    void FixedUpdate()
    {
        gameObject.transform.position -= new Vector3(speed, 0, 0);
        // Spawned at x = 32 with speed 0.1, an obstacle crosses here after about 640 steps.
        if(gameObject.transform.position.x < maxPosition) {
            KillMe();
        }
    }
    #endregion Init / Update
    #region Interface Methods
    public void KillMe() {
        Destroy(this.gameObject);
    }
    #endregion Interface Methods
}
