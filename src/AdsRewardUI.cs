/*
 * Runs AdsThenEv as an ad reward. In Normal run mode it fires at once. In SDKFunc mode it fires
 * only from the rewarded ad's reward callback. Any other run mode does nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class AdsRewardUI : MonoBehaviour
{
    public UnityEvent AdsThenEv;

    public void AddMoney(int m)
    {
        GameManager.Instance.saveData.MoneyAddWithEffect(m, 1);
        // Saves right after adding, so the reward is stored even if the game closes next.
        GameManager.Instance.saveData.Save();
    }

    public void AdsThen()
    {
        if (GameManager.Instance.runMode == GameManager.RunMode.Normal)
        {
            AdsThenEv.Invoke();
        }
        else if (GameManager.Instance.runMode == GameManager.RunMode.SDKFunc)
        {
            TJAds.Param param = new TJAds.Param();
            param.cbi.Add(TJ.DevKit.EventType.发放奖励, () => AdsThenEv.Invoke());
            TJAds.ShowReward(param);
        }
    }
}
