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


    public void FreshPrice(int i)
    {
        
    }

    public void ClickBuy()
    {

    }

}
