/*
 * Game manager holding the run mode, the ad switches and the single SaveData object. SaveData
 * serializes itself with JsonUtility into PlayerPrefs under "SaveData", including one JSON string
 * per Upgradable in the active scene. Loading takes two steps: LoadData restores fields at Awake,
 * and LoadSceneObj writes the stored Upgradable strings onto scene objects once a level scene
 * exists. Money changes reach listeners through moneyChanged, whose argument tells the UI whether
 * to animate.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : SingleMonoDontDestroyOnLoad<GameManager>
{
    public enum RunMode
    {
        Development,
        SDKFunc,
        Normal,
    }

    public enum AdsButtonHideMode
    {
        AlwaysShow,
        HideWithAdsOn,
        AlwaysHide,
    }

    public RunMode runMode;

    public bool EditorTestAdsOn;
    public AdsButtonHideMode adsButtonHideMode;
    /// <summary>
    /// Reads TJCfg.adOpen only; EditorTestAdsOn is not consulted here.
    /// </summary>
    public bool AdsOn
    {
        get
        {
            return TJCfg.adOpen;
        }
    }



    [System.Serializable]
    public class SaveData
    {
        public string levelSceneName = "Game1";

        [SerializeField]
        long money;
        public long Money
        {
            get
            {
                return money;
            }
            set
            {
                money = value;
                // Argument 0 means a plain refresh with no coin animation.
                moneyChanged?.Invoke(0);
            }
        }
        public event System.Action<int> moneyChanged;

        [SerializeField]
        bool voiceOn;
        /// <summary>
        /// Adds straight to the field and reports effectPos, default 1, so listeners can animate
        /// the gain from that position.
        /// </summary>
        internal void MoneyAddWithEffect(long value,int effectPos = 1)
        {
            money += value;
            moneyChanged?.Invoke(effectPos);
        }

        public bool VoiceOn
        {
            get
            {
                return voiceOn;
            }
            set
            {
                voiceOn = value;
                voiceOnChanged?.Invoke();
            }
        }
        public event System.Action voiceOnChanged;

        public bool Lv2Passed;
        public List<string> codeUsed;
        public bool marked;

        [SerializeField, HideInInspector]
        List<string> UpgradableDatas = new List<string>();

        internal void Save()
        {
            // Entries are stored in saveDataIndex order so loading can pair them by position.
            Upgradable[] changeableUpgradable = SearchAllUpgradables();

            UpgradableDatas.Clear();
            foreach (var item in changeableUpgradable)
            {
                UpgradableDatas.Add(item.SaveData());
            }

            // Remembers the active scene so a launch can reopen it.
            levelSceneName = SceneManager.GetActiveScene().name;


            string json = JsonUtility.ToJson(this);
            PlayerPrefs.SetString("SaveData", json); 
            PlayerPrefs.Save();
        }

        private static Upgradable[] SearchAllUpgradables()
        {
            Upgradable[] changeableUpgradable = GameObject.FindObjectsOfType<Upgradable>();
            return changeableUpgradable.OrderBy(q => q.saveDataIndex).ToArray();
        }

        internal void LoadData()
        { 
            string json = PlayerPrefs.GetString("SaveData");
            // Overwrites fields in place, so existing event subscribers on this object are kept.
            JsonUtility.FromJsonOverwrite(json, this);
            // The self-assignment fires moneyChanged(0) so displays show the loaded balance.
            Money = Money;
        }

        internal void LoadSceneObj()
        {
            Upgradable[] orderUpgradable = SearchAllUpgradables();

            // Pairs the i-th stored string with the i-th Upgradable by saveDataIndex, so the scene
            // needs at least as many Upgradables as saved entries.
            for (int i = 0; i < UpgradableDatas.Count; i++)
            {
                JsonUtility.FromJsonOverwrite(UpgradableDatas[i], orderUpgradable[i]);
                orderUpgradable[i].Load();
            }

            GameHighest.Instance.FreshWorkSpaceUnlockableState();
        }
    }

    public SaveData saveData;


    [ContextMenu("Save")]
    public void Save()
    {
        saveData.Save();
    }
    [ContextMenu("Load")]
    public void Load()
    {
        saveData.LoadData();
        saveData.LoadSceneObj();
    }

    [ContextMenu("Clear")]
    public void Clear()
    {
        // Removes every PlayerPrefs key, including the save and the first-start flag.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();

    }

    public void Money9000000()
    {
        saveData.Money += 9000000;
    }



    private void Awake()
    {
        // Stops before loading when base.Awake reports false.
        if (!base.Awake())
        {
            return;
        }
        saveData.LoadData();

    }
}
