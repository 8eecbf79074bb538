/*
 * Counts a timer down each frame, then fades the color's alpha at 0.6 per second and loads the
 * Main_Menu scene once alpha reaches zero.
 */
using UnityEngine;

public class Init_Script : MonoBehaviour {

    private float timer;
    public GUIStyle customStyle;
    public Color color;
    private Color colorRate = new Color(0, 0, 0, .6F);

    private void Update()
    {
        timer -= 1f * Time.deltaTime;
        if(timer <= 0f)
        {
            // Starting from alpha 1, the fade takes about 1.7 seconds.
            color.a -= colorRate.a*Time.deltaTime;
        }
        if (color.a <= 0f)
        {
            Application.LoadLevel("Main_Menu");
        }
    }
}
