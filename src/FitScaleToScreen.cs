/*
 * Sets a uniform scale of screen width over 640 when the screen is narrower than 640 pixels,
 * otherwise 1, and makes any TweenScale end at that scale.
 */
using UnityEngine;


public class FitScaleToScreen : MonoBehaviour {
	void Start () {
        float s = 1;
        if (Screen.width < 640)
            s = Screen.width / 640f;

        Vector3 scale = Vector3.one * s;
        transform.localScale = scale;

        TweenScale ts = GetComponent<TweenScale>();
        if (ts) ts.to = scale;
    }
}
