/*
 * Scrolls a UI Image's material texture sideways each physics step, wrapping the offset back into
 * the 0 to 1 range.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundLoop : MonoBehaviour
{
    #region Private Attributes
    private float position = 0;
    #endregion  Private Attributes
    #region Public Attributes
    public int speed = 1;
    #endregion Public Attributes
    #region Init / Update
    void FixedUpdate()
    {
        position += speed * 0.01f;
        // With speed 1 the offset climbs 0.01 per step, so 1.01 wraps to 0.01.
        if(position > 1) {
            position--;
        }
        GetComponent <Image> ().material.mainTextureOffset = new Vector2(position, 0);
    }
    #endregion Init / Update
}
