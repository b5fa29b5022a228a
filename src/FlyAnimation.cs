/*
 * Plays a short fly effect from one world point to another. It instantiates a prefab under a given
 * parent and drives the prefab's position and scale tweens. Instances are tracked in listPrefabs
 * and destroyed by OnComplete when the position tween finishes.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyAnimation : MonoBehaviour {

    public GameObject[] prefabs;

    List<GameObject> listPrefabs = new List<GameObject>();

    public void BeginFly(int index, Transform trsParent, Vector3 worldPosFrom, Vector3 worldPosTo, EventDelegate OnCompleteEvent, float offsetPixelX = 0, float offsetPixelY = 0)
    {
        // UpdateMovesAndTime_afterAnim passes -1 for a prop with no fly prefab.
        if (index < 0 || index >= prefabs.Length || prefabs[index] == null)
        {
            Debug.LogError("animation is null");
            return;
        }

        GameObject objectAnim = (GameObject)GameObject.Instantiate(prefabs[index]);
        listPrefabs.Add(objectAnim);

        objectAnim.transform.parent = trsParent;

        TweenPosition localAnimation = objectAnim.GetComponent<TweenPosition>();
        if (localAnimation)
        {
            Vector3 startPos = worldPosFrom;
            // Tween positions are local, so the world points are converted into the parent's space
            // and pulled 100 units along -Z.
            startPos = trsParent.InverseTransformPoint(startPos);
            startPos -= Vector3.forward * 100;
            localAnimation.from = startPos;

            Vector3 endPos = worldPosTo;
            endPos = trsParent.InverseTransformPoint(endPos);
            endPos -= Vector3.forward * 100;
            localAnimation.to = endPos;

            if (OnCompleteEvent != null)
            {
                // The caller's callback is added before the cleanup delegate.
                localAnimation.onFinished.Add(OnCompleteEvent);
            }
            // Calls OnComplete by name, with the spawned object as its obj argument.
            EventDelegate delegateClear = new EventDelegate(this, "OnComplete");
            EventDelegate.Parameter para = new EventDelegate.Parameter(objectAnim, "obj");
            delegateClear.parameters = new EventDelegate.Parameter[] { para };
            localAnimation.onFinished.Add(delegateClear);

            localAnimation.ResetToBeginning();
            localAnimation.PlayForward();
        }

        TweenScale scaleAnimation = objectAnim.GetComponent<TweenScale>();
        if (scaleAnimation)
        {
            scaleAnimation.ResetToBeginning();
            scaleAnimation.PlayForward();
        }
    }

    void OnComplete(Object obj)
    {
        GameObject objectAnim = (GameObject)obj;

        // Objects not created here, or already removed, are ignored, so a repeated call does
        // nothing.
        if (listPrefabs.Contains(objectAnim))
        {
            listPrefabs.Remove(objectAnim);
            Destroy(objectAnim);
        }
    }
}
