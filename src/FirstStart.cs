/*
 * Shows a first-launch consent panel until the player ticks hasRead and confirms, and keeps that
 * choice in PlayerPrefs under "FirstStart".
 */
using System.Collections;
using System.Collections.Generic;
using VELMENEX.APP;
using UnityEngine;
using UnityEngine.UI;

public class FirstStart : MonoBehaviour
{
    public GameObject go;
    public Toggle hasRead;
    private void Start()
    {
        // Any non-zero stored value hides the panel on later launches.
        if (PlayerPrefs.GetInt("FirstStart",0) != 0)
        {
            gameObject.SetActive(false);
        }
    }

    public void FirstStartGame()
    {
        if (hasRead.isOn)
        {
            gameObject.SetActive(false);
            PlayerPrefs.SetInt("FirstStart", 1);
        }
        else
        {
            // Without the tick, the reminder object go is shown for two seconds instead.
            StartCoroutine(ReminderProcess());
        }

    }
    IEnumerator ReminderProcess()
    {
        go.SetActive(true);
        yield return new WaitForSeconds(2);
        go.SetActive(false);
    }

    public void yhxy()
    {
        Api.UserAgreement();
    }
    public void yszc()
    {
        Api.PrivacyPolicy();
    }
}
