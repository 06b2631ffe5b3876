/*
 * Ties ads to this object's lifetime. With banner set, a banner is shown again every
 * bannerFreshDelta seconds while the object is enabled, and it is removed on disable. With
 * insertOnEnable set, a normal ad shows on each enable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class AdsNormalUI : MonoBehaviour
{
    public bool banner;
    public bool insertOnEnable;
    public bool hutui;
    public bool AlsoInStart;
    /// <summary>
    /// Shown in the inspector only while banner is ticked.
    /// </summary>
    [ConditionHideBool("banner",false)]
    public float bannerFreshDelta = 20;
    [ConditionHideBool("hutui", false)]
    public float hutuiFreshDelta = 20;
    void Start()
    {
        if (AlsoInStart)
            OnEnable();
    }

    /// <summary>
    /// Public and called from Start when AlsoInStart is set; each call restarts the one banner loop.
    /// </summary>
    public void OnEnable()
    {
        if (banner)
        {
            // Stops any running loop first, so a second call doesn't start a second banner loop.
            StopAllCoroutines();
            StartCoroutine(BannerProcess());
        }
        if (insertOnEnable)
        {
            TJAds.ShowNormal();
        }
    }

    private void OnDisable()
    {
        if (banner)
        {
            TJAds.RemoveBanner();
            StopAllCoroutines();
        }
    }

    IEnumerator BannerProcess()
    {
        while (true)
        {
            TJAds.ShowBanner(new TJAds.Param { place = TJAds.Place.banner });
            // Waits in real time, so the refresh keeps running even when Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(bannerFreshDelta);
        }
    }

    public void ShowNormal()
    {
        TJAds.ShowNormal();
    }
}
