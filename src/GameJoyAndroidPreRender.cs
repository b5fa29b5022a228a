/*
 * Before each render of the camera this is attached to, calls GameJoy's BeginDraw, logging its
 * result only the first time.
 */
using UnityEngine;

public class GameJoyAndroidPreRender : MonoBehaviour {

    bool hasPrintLog;

    void OnPreRender()
    {
        int ret = GameJoySDK.getGameJoyInstance().BeginDraw();
        if (!hasPrintLog) {
            Debug.Log("GameJoy on pre render | result = " + ret);
            hasPrintLog = true;
        }
    }
}
