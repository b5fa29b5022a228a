using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public interface IIAPPlatform
{
    void Init();
    void PayForProduct(IAPProductEnum product);
}
