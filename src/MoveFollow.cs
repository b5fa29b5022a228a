/*
 * Offsets this object from its starting local position by the target's local position times
 * speedPower; for example, 0.5 with the target at (10, 4) adds (5, 2).
 */
using UnityEngine;

public class MoveFollow : MonoBehaviour {
    public Transform target;
    public float speedPower;
    Vector3 positionStart;
    void Start() {
        positionStart = transform.localPosition;
    }

    void LateUpdate() {
        transform.localPosition = positionStart + target.localPosition * speedPower;
    }
}
