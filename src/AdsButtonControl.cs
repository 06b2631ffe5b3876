/*
 * On each enable, hides its own GameObject by GameManager's adsButtonHideMode: AlwaysShow leaves
 * it active, HideWithAdsOn hides it while AdsOn is false, and AlwaysHide always hides it.
 */
using UnityEngine;

public class AdsButtonControl : MonoBehaviour
{
    private void OnEnable()
    {
        switch (GameManager.Instance.adsButtonHideMode)
        {
            case GameManager.AdsButtonHideMode.AlwaysShow:

                break;
            case GameManager.AdsButtonHideMode.HideWithAdsOn:
                if (!GameManager.Instance.AdsOn)
                {
                    gameObject.SetActive(false);
                }
                break;
            case GameManager.AdsButtonHideMode.AlwaysHide:
                gameObject.SetActive(false);
                break;
        }
    }
}
