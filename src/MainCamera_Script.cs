using UnityEngine;

public class MainCamera_Script : MonoBehaviour {

    private const float KEEP_ASPECT = 16f / 9f;

    bool starting;

    public bool updateScreen = false;
    private float orthographicSize = 4.2f;
    private float aspect;

    private void Start() 
    {
        // The full-screen box is drawn on the first GUI pass only.
        starting = true;
        // The engine allows no screen query in a constructor, so the screen is read here.
        aspect = Screen.width / Screen.height;
        // Applies the projection once with the top edge not raised.
        ScreenBounds(0);
    }

    private void OnGUI()
    {
        if (starting)
        {
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);

            // Clearing the flag limits the full-screen box to one frame.
            starting = false;
        }

    }

    public void ScreenBounds(float effect)
    {
        Camera.main.orthographic = true;
        if (Camera.main.orthographicSize == 3.08f)
        {
            orthographicSize = 3.08f;
        }

        // Half-width is size*aspect*1.78, so 4.2 with aspect 1 spans ±7.476. The effect raises
        // only the top edge.
        Camera.main.projectionMatrix = Matrix4x4.Ortho(-orthographicSize * aspect * 1.78f, orthographicSize * aspect * 1.78f, -orthographicSize, orthographicSize + effect, GetComponent<Camera>().nearClipPlane, GetComponent<Camera>().farClipPlane);
    }
}
