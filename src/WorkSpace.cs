/*
 * A mining workspace. At Start it spawns its stone and workers, applies upgrade values and fires
 * the locked or unlocked event. It holds two worker slots: one is filled until StoneState is
 * maxed, then both are filled half a second apart and started. Dig time shrinks with stone level,
 * and autoLoop follows the boss hire. Each finished trip pays InsMoneyValue ×
 * InsMoneyValueUpgradableByBossLevel^boss level into MoneyHere.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class WorkSpace : MonoBehaviour
{
    public GameObject Boss;
    public GameObject Woker;
    public GameObject Stone;
    [Space]
    public Transform liftPos;

    private Transform BossPos;
    private Transform WokerPos;

    private Transform StonePos;
    private Transform WokerPos_A;
    private Transform WokerPos_B;

    public State state;

    public Upgradable BossState;
    public Upgradable StoneState;
    public UnityEvent toLocked;
    public UnityEvent toUnlocked;
    /// <summary>
    /// Two fixed slots. A null slot means no worker there yet.
    /// </summary>
    Woker[] WokerIns = new Woker[2];
    bool hired;

    public int InsMoneyValue = 20;
    public float InsMoneyValueUpgradableByBossLevel = 1.5f;

    public float RunDuringFixed = 2;
    public float DigDuring = 2;
    public float DigDuringUpgradableByStoneLevel = 0.7f;
    public float DigDuringFixedOnMaxLv = 2;

    internal MoneyHere moneyHere;
    private void Start()
    {
        moneyHere = GetComponent<MoneyHere>();
        BossPos = transform.Find("BossPos");
        WokerPos = transform.Find("WokerPos");

        StonePos = transform.Find("StonePos");
        Instantiate(Stone, StonePos);

        WokerPos_A = WokerPos.Find("A");
        WokerPos_B = WokerPos.Find("B");
        FreshWokerCount();
        FreshWokerData();
        FreshState();
    }

    void FreshState()
    {
        switch (state)
        {
            case State.Locked:
                toLocked.Invoke();

                break;
            case State.Unlocked:
                toUnlocked.Invoke();
                // Unlocking also asks GameHighest to refresh which workspaces can be unlocked.
                GameHighest.Instance.FreshWorkSpaceUnlockableState();
                break;
            default:
                break;
        }
    }

    public void FreshWokerCount()
    {
        StartCoroutine(FreshWokerCountProcess());
    }

    IEnumerator FreshWokerCountProcess()
    {
        if (StoneState.LevelMaxed)
        {
            for (int i = 0; i < WokerIns.Length; i++)
            {
                if (WokerIns[i] == null)
                    WokerIns[i] = InsNewWoker();
                // The half-second wait runs for each slot, including slots that already had a
                // worker.
                yield return new WaitForSeconds(0.5f);
            }
            // Runs every worker once both slots are filled.
            Run();
        }
        else
        {
            if (WokerIns[0] == null)
                WokerIns[0] = InsNewWoker();
        }
        // Runs at the end, so newly spawned workers get their dig time and autoLoop.
        FreshWokerData();
    }

    Woker InsNewWoker()
    {
        var woker = Instantiate(Woker, WokerPos).GetComponent<Woker>();
        woker.RunDuring = RunDuringFixed;
        woker.A = WokerPos_A;
        woker.B = WokerPos_B;
        woker.workSpace = this;
        return woker;
    }

    public void FreshWokerData()
    {
        foreach (var item in WokerIns)
        {
            if (item == null)
                continue;
            // Example: DigDuring 2, 0.7 per level, stone level 2 gives 0.6 s. When maxed, it is
            // DigDuringFixedOnMaxLv.
            item.DigDuring =
                StoneState.LevelMaxed ? DigDuringFixedOnMaxLv :
                DigDuring - DigDuringUpgradableByStoneLevel * StoneState.level
                ;
            // Once the boss is hired, workers start their next trip on their own.
            item.autoLoop = BossState.FirstStepFin;
        }
    }

    public void OnHire()
    {
        // The hired flag makes the boss spawn only once, however often OnHire fires.
        if (hired)
            return;
        hired = true;
        Instantiate(Boss, BossPos);
        Run();
    }

    public void OnWorkSpaceHire()
    {
        state = State.Unlocked;
        FreshState();
    }

    public void OnInsMoney()
    {
        // Example: 20 × 1.5² = 45. A fractional result is truncated by the long cast.
        float v = InsMoneyValue * Mathf.Pow(InsMoneyValueUpgradableByBossLevel, BossState.level);
        moneyHere.MoneyIn ((long)v);
    }

    public bool InputPrepare
    {
        get
        {
            // True only when no existing worker is mid-trip, and also true when no worker has
            // spawned.
            foreach (var item in WokerIns)
            {
                if (item == null)
                    continue;
                if (item.inProcess)
                    return false;
            }
            return true;
        }
    }

    [ContextMenu("Run")]
    public void Run()
    {
        foreach (var item in WokerIns)
        {
            if (item == null)
                continue;
            item.InputRun();
        }
    }

    public enum State
    {
        Locked,
        Unlocked,
    }
}
