using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a short message on its text, then hides it again.
/// </summary>
public class ShowInfo : SingleMono<ShowInfo>
{
    public Text text;
    public float showDuring = 2;

    public void Show(string info)
    {
        // A new message restarts the wait, so it stays for the whole time.
        StopAllCoroutines();
        StartCoroutine(ShowProcess(info));
    }

    IEnumerator ShowProcess(string info)
    {
        text.text = info;
        text.gameObject.SetActive(true);
        yield return new WaitForSeconds(showDuring);
        text.gameObject.SetActive(false);
    }
}
