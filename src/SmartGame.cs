/*
 * A timed bonus mini-game. After GamePrepareDelta seconds the open button appears, and pressing it
 * shows the board with every tile covered. Each tile click either reveals a cash prize of 13% of
 * current money plus one, or reveals the shit child and ends the game. The chance of the second
 * rises with every click. Ending plays the close animation, invokes OnGameEnd, shows a rewarded ad
 * and restarts the cooldown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class SmartGame : MonoBehaviour
{
    public Sprite Red;
    public Sprite Yellow;
    [ArrayEx]
    public Image[] images;
    [Range(0, 100)]
    public int shitChance;
    public float GameOverWait;
    public float GamePrepareDelta = 30;
    Animator ani;
    public UnityEvent OnGameEnd;
    public Button OpenButton;
    /// <summary>
    /// Guards Click and GameOver, so clicks after the end and repeated GameOver calls are ignored.
    /// </summary>
    bool Playing;
    int shitChanceReal;
    private void Start()
    {
        ani = GetComponent<Animator>();
        OpenButton.onClick.AddListener(() => GameBegin());
        OpenButton.gameObject.SetActive(false);
        StartCoroutine(CdProcess());
    }

    IEnumerator GameOverProcess(bool wait = true)
    {
        if (wait)
            yield return new WaitForSeconds(GameOverWait);
        ani.SetTrigger("toClose");
        OnGameEnd.Invoke();
        TJAds.ShowReward();
        // Restarts the wait, so the open button returns GamePrepareDelta seconds after each game.
        StartCoroutine(CdProcess());

    }
    IEnumerator CdProcess()
    {
        yield return new WaitForSeconds(GamePrepareDelta);
        // On the vivo channel with ads switched off, the button stays hidden after the cooldown.
        if (TJApp.channel == "vivo" && !TJCfg.adOpen)
            OpenButton.gameObject.SetActive(false);
        else
            OpenButton.gameObject.SetActive(true);
    }

    public void GameBegin()
    {
        Playing = true;
        // Each round restarts from the inspector chance, dropping the increases from the last
        // round.
        shitChanceReal = shitChance;
        foreach (var im in images)
        {
            im.transform.Find("number").gameObject.SetActive(false);
            im.transform.Find("shit").gameObject.SetActive(false);
            // Re-enables the image and button that clicks in the previous round turned off.
            im.enabled = im.GetComponent<Button>().enabled = true;
        }
        ani.SetTrigger("toShow");
        OpenButton.gameObject.SetActive(false);
    }

    public void GameOver(bool wait = true)
    {
        if (!Playing)
            return;
        Playing = false;
        // Passing false skips the GameOverWait delay before closing.
        StartCoroutine(GameOverProcess(wait));
    }

    public void Click(Transform self)
    {
        if (!Playing)
            return;
        var r=Random.Range(0, 100);
        Debug.LogError(r);
        // With r in 0..99, a chance of c hits on c of 100 values.
        if (shitChanceReal > r)
        {
            self.Find("shit").gameObject.SetActive(true);
            GameOver();
        }
        else
        {
            var num = self.Find("number");
            // Example: with Money 1000, 1000 × 0.13 + 1 = 131, truncated to long.
            long cash = (long)(GameManager.Instance.saveData.Money * 0.13f + 1);
            num.GetComponent<Text>().text = cash.Money2Show();
            num.gameObject.SetActive(true);
            GameManager.Instance.saveData.MoneyAddWithEffect(cash, 2);
        }

        self.GetComponent<Image>().enabled = self.GetComponent<Button>().enabled = false;
        // Example: with shitChance 20, the clicks face 20, 25, 30 and so on, capped at 70.
        shitChanceReal += 5;
        if (shitChanceReal > 70)
            shitChanceReal = 70;
    }
}
