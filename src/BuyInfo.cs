using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuyInfo : MonoBehaviour
{
    public PropsName mname;

    public int num;

    public int price;
}
