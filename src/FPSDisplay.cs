/*
 * Draws a smoothed frame time and FPS value in the top-left corner of the screen.
 */
using UnityEngine;

/// <summary>
/// 用来显示当前手机的FPS 方便性能优化
/// </summary>
public class FPSDisplay : MonoBehaviour
{
    private float deltaTime = 0.0f;

    void Update()
    {
        // Moves the average 10% toward each frame's delta: an average of 0.02 and a 0.03 frame
        // give 0.021.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;
        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        // The font size is 10% of the screen height.
        style.fontSize = h * 10 / 100;
        style.normal.textColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
