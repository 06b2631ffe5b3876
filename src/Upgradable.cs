/*
 * An upgradable item with two phases. First comes a one-time unlock (hire) costing FirstStepCost.
 * After that, each level costs developCost, which grows by nextCost per level until levelMax.
 * ClickUpgrade checks CanUpgrade, deducts money unless GameHighest's FreeUnLock is on, and fires
 * OnHire, LevelUp and OnLevelMax. The save data's moneyChanged event keeps button visibility and
 * interactability in step with money; Start subscribes to it and OnDestroy unsubscribes. SaveData
 * writes level, FirstStepFin and developCost as JSON, and Load refreshes texts, buttons and the
 * hire state from the current field values.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class Upgradable : MonoBehaviour
{
    [Header("等级")]
    public int level;
    [Header("上限(-1 => 无限制)")]
    public int levelMax = -1;
    [Header("新手帮助按钮")]
    public Button TapInfoButton;
    [ConditionHideObject("TapInfoButton", false)]
    public int NewPlayerTapHelpCount = -1;
    public bool FirstStepFin;
    public long FirstStepCost = 100;
    public long developCost = 10;
    [Header("下一级cost倍率")]
    public float nextCost = 1.5f;
    public Text UpCostText;
    public Button UpgradeButton;
    public Button HireButton;
    [ConditionHideObject("HireButton", false)]
    public Text HireCostText;
    public UnityEvent TryRun;

    public UnityEvent OnHire;
    public UnityEvent LevelUp;
    /// <summary>
    /// 升到最大级
    /// </summary>
    public UnityEvent OnLevelMax;
    [HideInInspector]
    public int saveDataIndex = -1;//存档中的位置. -1代表未使用
    public bool HireButtonMoneyControlObjActive = true;
    /// <summary>
    /// With levelMax -1 and level counting up from 0, this is never true.
    /// </summary>
    public bool LevelMaxed { get => level == levelMax; }

    /// <summary>
    /// 点击升级
    /// </summary>
    public void ClickUpgrade()
    {
        if (!CanUpgrade())
            return;
        var save = GameManager.Instance.saveData;
        // The first successful click only unlocks. It leaves level and developCost unchanged.
        if (!FirstStepFin)
        {
            //开始解锁
            if (!GameHighest.Instance.FreeUnLock)
                save.Money -= FirstStepCost;
            FirstStepFin = true;
            OnHire.Invoke();
            if (TapInfoButton)
                TapInfoButton.gameObject.SetActive(false);
            FreshButtonsState();
        }
        else
        {
            //升级
            if (!GameHighest.Instance.FreeUnLock)
                save.Money -= developCost;

            // Example: developCost 10 with nextCost 1.5 becomes 15, then 22 (22.5 truncated).
            developCost = (long)(developCost * nextCost);
            level++;
            FreshCostText();
            FreshButtonsState();
            LevelUp.Invoke();
            // Checked after the increment. With levelMax 3, going from level 2 to 3 fires
            // OnLevelMax.
            if (LevelMaxed)
                OnLevelMax.Invoke();
        }
    }

    public bool CanUpgrade()
    {
        if (GameHighest.Instance.FreeUnLock)
            //解除所有限制
            return true;
        var save = GameManager.Instance.saveData;
        // Compares money against the cost of whichever phase comes next.
        long cost = FirstStepFin ? developCost : FirstStepCost;
        if (save.Money < cost)
            return false;
        // A levelMax of zero or less means no cap. A positive cap blocks once level reaches it.
        if (levelMax <= level && levelMax > 0)
            return false;
        return true;
    }

    private void FreshButtonsState()
    {
        if (!FirstStepFin)
        {
            //开始解锁
            if (HireButton)
            {
                // In the unlock phase, the hire button is shown only when the unlock is
                // affordable.
                if (FirstStepCost <= GameManager.Instance.saveData.Money)
                    HireButton.gameObject.SetActive(true);
                else
                    HireButton.gameObject.SetActive(false);
            }
            UpgradeButton.gameObject.SetActive(false);
        }
        else if (!LevelMaxed)
        {
            //普通升级
            if (HireButton)
                HireButton.gameObject.SetActive(false);
            UpgradeButton.gameObject.SetActive(true);
        }
        else
        {
            //升级完成
            if (HireButton)
                HireButton.gameObject.SetActive(false);
            UpgradeButton.gameObject.SetActive(false);
        }
    }

    private void FreshCostText()
    {
        UpCostText.text = developCost.Money2Show();
    }

    private void Awake()
    {
    }

    [ContextMenu("SaveDataS")]
    public void SaveDataS()
    {
        // Logs JsonUtility's serialization of this component's serializable fields.
        print(JsonUtility.ToJson(this));
    }

    /// <summary>
    /// 做存档
    /// </summary>
    /// <returns></returns>
    [ContextMenu("SaveData")]
    public string SaveData()
    {
        // Builds JSON by hand with lowercase booleans, e.g.
        // {"level":2,"FirstStepFin":true,"developCost":22}.
        string str = $"{{\"level\":{level},\"FirstStepFin\":{(FirstStepFin ? "true" : "false")},\"developCost\":{developCost}}}";
        return str;
    }

    public void Load()
    {
        if (HireCostText)
            HireCostText.text = FirstStepCost.Money2Show();
        FreshCostText();
        FreshButtonsState();
        // Called with 0 to apply the money-dependent button states without a real money change.
        SaveData_moneyChanged(0);
        if (FirstStepFin)
        {
            OnHire.Invoke();
            if (TapInfoButton)
                TapInfoButton.gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        if (HireCostText)
            HireCostText.text = FirstStepCost.Money2Show();
        FreshCostText();
        FreshButtonsState();

        // Both buttons route to ClickUpgrade, and FirstStepFin decides whether a click unlocks or
        // levels.
        UpgradeButton.onClick.AddListener(() => ClickUpgrade());
        if (HireButton)
            HireButton.onClick.AddListener(() => ClickUpgrade());
        if (TapInfoButton)
        {
            if (NewPlayerTapHelpCount > 0)
            {
                TapInfoButton.gameObject.SetActive(true);
                // Each tap invokes TryRun and uses one help. A count of 2 hides the button after
                // the second tap.
                TapInfoButton.onClick.AddListener(
                    () =>
                {
                    TryRun.Invoke();
                    NewPlayerTapHelpCount--;
                    if (NewPlayerTapHelpCount <= 0)
                        TapInfoButton.gameObject.SetActive(false);
                });
            }
            else
            {
                TapInfoButton.gameObject.SetActive(false);
            }
        }
        // Paired with the removal in OnDestroy, so a destroyed item is no longer called on money
        // changes.
        GameManager.Instance.saveData.moneyChanged += SaveData_moneyChanged;
        SaveData_moneyChanged(0);
        // An item that is already unlocked replays OnHire at Start, so its hired setup runs again.
        if (FirstStepFin)
        {
            OnHire.Invoke();
            if (TapInfoButton)
                TapInfoButton.gameObject.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        GameManager.Instance.saveData.moneyChanged -= SaveData_moneyChanged;
    }

    private void SaveData_moneyChanged(int effectPos)
    {
        // When this is false, money changes only toggle interactable and leave button visibility
        // alone.
        if (HireButtonMoneyControlObjActive)
            FreshButtonsState();
        long money = GameManager.Instance.saveData.Money;
        if (HireButton)
            HireButton.interactable = money >= FirstStepCost;
        // Upgrade affordability uses developCost only, whichever phase is current.
        UpgradeButton.interactable = money >= developCost;
    }
}
