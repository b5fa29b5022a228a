/*
 * On Awake, switches to full screen at maxWidth pixels wide, with the height scaled to keep the
 * display's aspect ratio, and turns off multi-touch.
 */
using UnityEngine;
using System.Collections;

public class ForceToResolution : MonoBehaviour
{
	public int maxWidth = 0;
	public AsyncLoading Async=null;
	void Awake()
    {
		// For example, a 1920x1080 display with maxWidth 960 gives 1080 / (1920 / 960) = 540.
		int height = (int)(Screen.currentResolution.height / ((float)Screen.currentResolution.width / maxWidth));
    	Screen.SetResolution(maxWidth, height, true);
        Input.multiTouchEnabled=false;
    }

    // Use this for initialization
    void Start () {
	}

    IEnumerator ForceResolution()
    {
        int height = (int)(Screen.currentResolution.height / ((float)Screen.currentResolution.width / maxWidth));
        Screen.SetResolution(maxWidth, height, true);

        // Waiting until the end of the frame lets the resolution change apply before the main
        // scene starts loading.
        yield return new WaitForEndOfFrame();
        

        Async.AsyncLoad("main");
    }
	
}
