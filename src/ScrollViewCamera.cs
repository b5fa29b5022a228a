/*
 * Each frame, fits this camera's viewport to the panel's clip area, scaled by the root's x scale
 * (used for both axes) and centered on screen plus a pixel offset.
 */
using UnityEngine;

public class ScrollViewCamera : MonoBehaviour
{
    [SerializeField]
    Transform rootWidget;

    [SerializeField]
    UIPanel panelWidget;

    [SerializeField]
    Vector2 offset;

    void Update()
    {
        float visibleWidth = panelWidget.baseClipRegion.z * rootWidget.localScale.x;
        float visibleHeight = panelWidget.baseClipRegion.w * rootWidget.localScale.x;
        float percentW = visibleWidth / Screen.width;
        float percentH = visibleHeight / Screen.height;
        // Example: a 400 px clip on an 800 px screen gives a width of 0.5 and x of 0.25 before the
        // offset is added.
        float x = (1 - percentW) / 2 + offset.x / Screen.width; 
        float y = (1 - percentH) / 2 + offset.y / Screen.height;
        camera.rect = new Rect(x, y, percentW, percentH);
        camera.orthographicSize = percentH;
    }
}
