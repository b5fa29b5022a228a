using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IAP_Creator_Mono : MonoBehaviour
{
    public IAP_Creator IapCreator;

    public static IAP_Creator_Mono Instance;
}
