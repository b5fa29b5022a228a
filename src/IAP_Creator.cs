using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IAP_Creator
{
    public IIAPPlatform GetAlipayIAP()
    {
        throw new System.NotImplementedException();
    }

    public IIAPPlatform GetChinaMobileIAP()
    {
        throw new System.NotImplementedException();
    }
}
