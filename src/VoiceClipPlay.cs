/*
 * Plays its clip once through VoiceSetting's shared AudioSource, and only while voice is on in the
 * save data.
 */
using UnityEngine;

public class VoiceClipPlay : MonoBehaviour
{
    public AudioClip ac;
    /// <summary>
    /// 受音效系统管理
    /// </summary>
    public void Play()
    {
        if (GameManager.Instance.saveData.VoiceOn)
            VoiceSetting.Instance.audioS.PlayOneShot(ac);
    }
}
