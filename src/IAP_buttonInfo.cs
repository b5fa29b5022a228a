/*
 * Holds a product value set in the Inspector and exposes it read-only.
 */
using UnityEngine;

public class IAP_buttonInfo : MonoBehaviour
{
    [SerializeField]
    IAPProductEnum iapProduct;

    public IAPProductEnum IapProduct
    {
        get { return this.iapProduct; }
    }
}
