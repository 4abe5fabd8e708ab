/*
 * Toggles cursor visibility when Space is pressed, allowing one toggle per 0.3 seconds by counting
 * a timer down each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HideShowCursor : MonoBehaviour
{
    float time;
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && time <=0)
        {
            Cursor.visible = !Cursor.visible;
            time = 0.3f;
           
        }
        else
        {
            time -= Time.deltaTime;
        }
    }
}
