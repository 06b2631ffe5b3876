/*
 * Types out the lines in infos one character at a time and shows the next button only once a line
 * is complete. A press after the last line fires SpeakOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Game0Speak : MonoBehaviour
{
    public string[] infos;
    public Text text;
    public Button nextButton;
    public float speakDelta = 0.2f;
    int index;

    public UnityEvent SpeakOver;
    void Start()
    {

        nextButton.gameObject.SetActive(false);
        nextButton.onClick.AddListener(()=>Next());
        Next();
    }

    public void Next()
    {
        StartCoroutine(NextProcess());
    }

    IEnumerator NextProcess()
    {
        nextButton.gameObject.SetActive(false);
        if (index >= infos.Length)
        {
            SpeakOver.Invoke();
            yield break;
        }

        string baseStr = infos[index];
        index++;
        // Runs to Length inclusive so the full line appears: a 10-character line takes 11 steps,
        // 2.2 s at the 0.2 s default.
        for (int i = 0; i <= baseStr.Length; i++)
        {
            text.text = baseStr.Substring(0, i);
            yield return new WaitForSeconds(speakDelta);
        }

        nextButton.gameObject.SetActive(true);
    }
}
