/*
 * A singleton owning the sound AudioSource and the on/off buttons. It mirrors the save data's
 * VoiceOn by showing the button for the opposite state and muting the source. This refresh runs on
 * every voiceOnChanged event and once at Start. The buttons only set VoiceOn, and the change event
 * does the rest.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class VoiceSetting : SingleMono<VoiceSetting>
{
    internal AudioSource audioS;

    public Button VoiceOn;
    public Button VoiceOff;
    static UnityAction el, em;
    new void Awake()
    {
        // audioS is assigned only when base.Awake() returns true.
        if(base.Awake())
        audioS = GetComponent<AudioSource>();
    }

    void Start()
    {
        GameManager.Instance.saveData.voiceOnChanged += SaveData_voiceOnChanged;
        // Called once directly, so the buttons and mute state match the saved value before any
        // change event.
        SaveData_voiceOnChanged();
        VoiceOn.onClick.AddListener(() => GameManager.Instance.saveData.VoiceOn = true);
        VoiceOff.onClick.AddListener(() => GameManager.Instance.saveData.VoiceOn = false);
    }

    private void OnDestroy()
    {
        GameManager.Instance.saveData.voiceOnChanged -= SaveData_voiceOnChanged;
    }

    private void SaveData_voiceOnChanged()
    {
        if (GameManager.Instance.saveData.VoiceOn)
        {
            // While voice is on, only the off button is visible, and the reverse while it is off.
            VoiceOn.gameObject.SetActive(false);
            VoiceOff.gameObject.SetActive(true);
        }
        else
        {
            VoiceOn.gameObject.SetActive(true);
            VoiceOff.gameObject.SetActive(false);
        }
        audioS.mute = !GameManager.Instance.saveData.VoiceOn;
    }
}
