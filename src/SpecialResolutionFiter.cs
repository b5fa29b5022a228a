/*
 * Adjusts two UI roots for a few specific screen sizes by copying local position and scale from
 * preset transforms. Start tests the screen against each known size in turn and applies the first
 * pair that matches within 10 pixels on each axis. Any other resolution leaves both roots as
 * authored.
 */
using UnityEngine;

/// <summary>
/// 针对特殊分辨率做的UI适配
/// </summary>
public class SpecialResolutionFiter : MonoBehaviour
{
    [SerializeField]
    Transform anchorCenter0;
    [SerializeField]
    Transform scenesManager;
    [SerializeField]
    Transform ac0_640X960;
    [SerializeField]
    Transform smg_640X960;
    [SerializeField]
    Transform ac0_768X1024;
    [SerializeField]
    Transform smg_768X1024;
    [SerializeField]
    Transform ac0_640X853;
    [SerializeField]
    Transform smg_640X853;
    [SerializeField]
    Transform ac0_480X800;
    [SerializeField]
    Transform smg_480X800;
    [SerializeField]
    Transform ac0_480X854;
    [SerializeField]
    Transform smg_480X854;
    [SerializeField]
    Transform ac0_640X1024;
    [SerializeField]
    Transform smg_640X1024;
    [SerializeField]
    Transform ac0_540X960;
    [SerializeField]
    Transform smg_540X960;
    void Start()
    {
        // Sizes are compared as width by height only, so a landscape screen with the same
        // dimensions swapped does not match.
        if (IsResolutionClose(640, 960))
        {
            FitTransform(anchorCenter0, ac0_640X960);
            FitTransform(scenesManager, smg_640X960);
        }
        else if (IsResolutionClose(640, 853))
        {
            FitTransform(anchorCenter0, ac0_640X853);
            FitTransform(scenesManager, smg_640X853);
        }
        else if (IsResolutionClose(768, 1024))
        {
            FitTransform(anchorCenter0, ac0_768X1024);
            FitTransform(scenesManager, smg_768X1024);
        }
        else if (IsResolutionClose(480, 800))
        {
            FitTransform(anchorCenter0, ac0_480X800);
            FitTransform(scenesManager, smg_480X800);
        }
        else if (IsResolutionClose(480, 854))
        {
            FitTransform(anchorCenter0, ac0_480X854);
            FitTransform(scenesManager, smg_480X854);
        }
        else if (IsResolutionClose(640, 1024))
        {
            FitTransform(anchorCenter0, ac0_640X1024);
            FitTransform(scenesManager, smg_640X1024);
        }
        else if (IsResolutionClose(540, 960))
        {
            FitTransform(anchorCenter0, ac0_540X960);
            FitTransform(scenesManager, smg_540X960);
        }
    }

    /// <summary>
    /// Only position and scale are copied; the target keeps its own rotation.
    /// </summary>
    void FitTransform(Transform target, Transform source)
    {
        target.localPosition = source.localPosition;
        target.localScale = source.localScale;
    }

    bool IsResolutionClose(float widht, float height)
    {
        // Example: a 636 by 968 screen is within 10 of 640 by 960 on both axes and matches, while
        // 652 by 960 does not.
        return Mathf.Abs(Screen.width - widht) <= 10 && Mathf.Abs(Screen.height - height) <= 10;
    }
}
