using UnityEngine;

/// <summary>
/// The scene's holder of the payment channels; it sets up the purchases (BuyItems) when it wakes.
/// </summary>
public class IAP_Creator_Mono : MonoBehaviour
{
    public IAP_Creator IapCreator;

    public static IAP_Creator_Mono Instance;

    void Awake()
    {
        Instance = this;
        IapCreator = new IAP_Creator();
        BuyItems.InitIAP();
    }
}
