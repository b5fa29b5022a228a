/*
 * Delegate type carrying the PayWay used, a float cost and an Items value.
 */
using UnityEngine;

public delegate void PayEventDelegate(PayWay payway, float cost, Items item);
