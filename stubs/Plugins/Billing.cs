// Stands in for the payment SDKs behind the game's IAP_Creator channels: Alipay and China Mobile's carrier billing.
// No money moves: every payment answers unpaid (failed). Only a test's own call may set AnswerPaid, so that a
// payment answers paid; nothing in the game or the example sets it.
using System;
using UnityEngine;

public static class Billing
{
    public static bool AnswerPaid;

    /// <summary>The channel's SDK set up (nothing to set up here).</summary>
    public static void Init(string channel) { }

    /// <summary>Asks the channel to take price yuan for the product; answer(paid) comes back from the SDK.</summary>
    public static void Pay(string channel, string product, float price, Action<bool> answer)
    {
        Debug.Log("Billing " + channel + ": " + product + " for " + price + " yuan, " + (AnswerPaid ? "paid" : "unpaid"));
        answer(AnswerPaid);
    }
}
