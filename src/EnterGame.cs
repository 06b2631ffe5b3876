/*
 * Switches the workshop's Upgradable buttons between invisible and visible by recoloring them.
 * EnterA clears the hire, info and upgrade buttons of every Upgradable under this object, and
 * EnterB paints them white again. Only colors change, so the buttons stay active.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnterGame : MonoBehaviour
{


    /// <summary>
    /// Skips a missing or destroyed button; a child Text is recolored only when one exists.
    /// </summary>
    private void ButtonHide(Button b)
    {
        if(!b)
        {
            return;
        }

        b.image.color = Color.clear;
        Text t = b.GetComponentInChildren<Text>();
        if(t)
        {
            t.color = Color.clear;
        }
    }
    private void ButtonShow(Button b)
    {
        if (!b)
        {
            return;
        }
        // Restores plain white, not any earlier tint.
        b.image.color = Color.white;
        Text t = b.GetComponentInChildren<Text>();
        if (t)
        {
            t.color = Color.white;
        }
    }
    /// <summary>
    /// 进入准备的工房
    /// </summary>
    public void EnterA()
    {
        Upgradable[] upgradables = transform.GetComponentsInChildren<Upgradable>();

        foreach (var item in upgradables)
        {
            ButtonHide(item.HireButton);
            ButtonHide(item.TapInfoButton);
            ButtonHide(item.UpgradeButton);


        }
    }
    public void EnterB()
    {
        Upgradable[] upgradables = transform.GetComponentsInChildren<Upgradable>();

        foreach (var item in upgradables)
        {
            ButtonShow(item.HireButton);
            ButtonShow(item.TapInfoButton);
            ButtonShow(item.UpgradeButton);
        }
    }
}
