/*
 * Shortens a coin count by thousands with a K, M, B, T or Q suffix.
 */
using UnityEngine;

public static class MoneyUtility
{
    private static readonly string Tail = "KMBTQ";
    public static string Money2Show(this long money)
    {
        int i = -1;
        // Integer division truncates: 1,234,567 becomes 1234, then 1, giving "1M".
        for (; money >= 1000L && i < Tail.Length - 1; money /= 1000L, i++) ;
        return money + (i >= 0 ? Tail[i].ToString() : string.Empty);

    }

}
