/*
 * Holds coins locally with a Text readout. MoneyOut returns and empties the balance, and
 * Money2Save moves it into the save with the coin effect and writes the save.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyHere : MonoBehaviour
{
    public Text text;

    internal  long money;
    private void Start()
    {
        text.text = "0";
    }

    public void MoneyIn(long v)
    {
        money += v;
        text.text = money.Money2Show();
    }

    public long MoneyOut()
    {
        long r = money;
        money = 0;
        text.text = money.Money2Show();
        return r;
    }

    public void Money2Save()
    {
        GameManager.Instance.saveData.MoneyAddWithEffect(MoneyOut());
        GameManager.Instance.saveData.Save();
    }


}
