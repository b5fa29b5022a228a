/*
 * Exposes the payment method chosen in the inspector as a read-only property.
 */
using UnityEngine;

public class PayWaySelectButton : MonoBehaviour {
    [SerializeField]
    private PayWay payway;

    public PayWay Payway
    {
        get
        {
            return payway;
        }
    }
}
