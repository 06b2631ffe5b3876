/*
 * A starting-fund window that pays 50000 coins once and then stays closed. Outside Development
 * mode it opens only while the fund is unclaimed and ads are on. It first opens after 300 real
 * seconds, then every 120 seconds until the fund is claimed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MarkWindow : SingleMono<MarkWindow>
{
    public void Mark()
    {
        GameManager.SaveData saveData = GameManager.Instance.saveData;
        // Development mode allows claiming again.
        if (GameManager.Instance.runMode != GameManager.RunMode.Development && saveData.marked)
        {
            return;
        }

        GameManager.Instance.saveData.MoneyAddWithEffect(50000);

        saveData.marked = true;
        // Saved at once so the claim is kept even if the game quits.
        saveData.Save();
        ShowInfo.Instance.Show("取得了启动资金");
        GetComponentInChildren<Animator>().Play("Close");
    }

    public void Show()
    {

        if (GameManager.Instance.runMode != GameManager.RunMode.Development)
        {
            if (GameManager.Instance.saveData.marked)
            {
                return;
            }

            if (!GameManager.Instance.AdsOn)
            {
                return;
            }

        }
        transform.Find("windowIns").gameObject.SetActive(true);
    }

    private IEnumerator Start()
    {
        // Realtime waits ignore Time.timeScale.
        yield return new WaitForSecondsRealtime(300f);
        Show();

        while (!GameManager.Instance.saveData.marked)
        {


            yield return new WaitForSecondsRealtime(120f);
            Show();

        }
    }
}
