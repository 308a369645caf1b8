/*
 * Turns a screen rect into vertical anchor fractions for each BoundPanel, scaled by the canvas
 * camera's viewport height; GetSafeArea returns the full screen.
 */
using UnityEngine;

public class SetUIBoundsForNotch : MonoBehaviour
{
    public Canvas Canvas;
    public RectTransform[] BoundPanel;

    Rect GetSafeArea()
    {
        var x = 0f;
        var y = 0f;

        var w = Screen.width;
        var h = Screen.height;
        return new Rect(x, y, w, h);
    }

    public void SetUISafeArea()
    {
    }

    void ApplySafeArea(Rect area)
    {
        var h = Canvas.worldCamera.rect.height;
        var vh = 1 / h;
        var t = area.position;
        var b = area.position + area.size;
        // Example: screen 2000 high, area y 100 and height 1800, camera rect height 0.8, so
        // topHeight 0.95, topPer 1 - 0.05 * 1.25 = 0.9375 and bottomPer 0.0625.
        var topHeight = b.y / Screen.height;
        var topPer = 1 - (1 - topHeight) * vh;
        var bottomPer = t.y / Screen.height * vh;
        foreach (var panel in BoundPanel)
        {
            panel.anchorMax = new Vector2(1, topPer);
            panel.anchorMin = new Vector2(0, bottomPer);
        }


    }
}
