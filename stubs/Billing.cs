// Stand-in for the app store's billing service: every purchase answers unpaid. Only a test's own
// call may set it to answer paid.
using UnityEngine;

public static class Billing
{
    internal static bool answerPaid;

    public static bool Pay(int price)
    {
        Engine.Show($"[billing] pay {price}: " + (answerPaid ? "paid" : "unpaid"));
        return answerPaid;
    }
}
