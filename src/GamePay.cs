using UnityEngine;
using UnityEngine.UI;

public class GamePay : SingleMono<GamePay>
{
    public Text text;

    public int[] priceRange;
    int priceCur;
    void Start()
    {
    }


    /// <summary>
    /// Shows the price of floor i; -1 means no floor is left to buy, and hides the offer.
    /// </summary>
    public void FreshPrice(int i)
    {
        if (i < 0)
        {
            gameObject.SetActive(false);
            return;
        }
        priceCur = priceRange[i];
        text.text = priceCur.ToString();
    }

    public void ClickBuy()
    {
        // Only a paid answer opens the floor, through the same path as a coin unlock.
        if (Billing.Pay(priceCur))
            GameHighest.Instance.UnlockNextFloor();
    }

}
