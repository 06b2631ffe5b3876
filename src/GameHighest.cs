/*
 * Scene controller for floors and level passing. It keeps the unlock buttons and the GamePay price
 * in step with the workSpaces array, unlocks floors for free on request, and charges coins to pass
 * the two levels. Its Start coroutine also writes the save every five seconds for as long as it
 * lives.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameHighest : SingleMono<GameHighest>
{

    internal bool FreeUnLock;
    [ArrayEx]
    public WorkSpace[] workSpaces;



    public UnityEvent OnPassLv2;
    public UnityEvent OnPassLv2Every;
    public UnityEvent OnPassLv1;
    IEnumerator Start()
    {
        // Needs at least one unlocked workspace, since Last throws when nothing matches.
        FreshWorkSpaceUnlockableState();



        if (GameManager.Instance.saveData.Lv2Passed)
        {
            OnPassLv2Every.Invoke();
        }


        while (true)
        {
            yield return new WaitForSeconds(5.0f);
            GameManager.Instance.saveData.Save();
            Debug.LogError("SaveFinish");
        }
        
    }

    [ContextMenu("UnlockNextFloor")]
    public void UnlockNextFloor()
    {
        WorkSpace w = workSpaces.FirstOrDefault(q => q.state == WorkSpace.State.Locked);
        if(w == null)
        {
            GamePay.Instance.FreshPrice(-1);
            return;
        }

        // The flag is true only during the synchronous onClick call, so listeners running inside
        // that call see it set.
        FreeUnLock = true;
        w.transform.Find("UnlockButton(Stone)").GetComponent<Button>().onClick.Invoke();
        FreeUnLock = false;
    }

    [ContextMenu("FreshWorkSpaceUnlockableState")]
    public void FreshWorkSpaceUnlockableState()
    {
        // The lift's bottom stop moves to the liftPos of the last unlocked floor in array order.
        WorkSpace workSpaces_Last = workSpaces.Last(q => q.state == WorkSpace.State.Unlocked);
        Lift.Instance.OnNewWorkSpaceUnlock(workSpaces_Last.liftPos, workSpaces_Last);

        WorkSpace w = workSpaces.FirstOrDefault(q => q.state == WorkSpace.State.Locked);

        if (w != null)
        {

            
            // Only the first locked floor shows its unlock button, and its array index picks the
            // price; when no floor is locked, nothing here changes.
            for (int i = 0; i < workSpaces.Length; i++)
            {
                WorkSpace item = workSpaces[i];
                if (item == w)
                {
                    item.transform.Find("UnlockButton(Stone)").gameObject.SetActive(true);
                    GamePay.Instance.FreshPrice( i );
                }
                else
                {
                    item.transform.Find("UnlockButton(Stone)").gameObject.SetActive(false);
                }
            }
        }
        
    }

    public void CostMoneyPassLv1()
    {
        if (GameManager.Instance.saveData.Money < 10000000 )
        {
            return;
        }

        // Needs 10,000,000 coins but clears the whole balance through the setter.
        GameManager.Instance.saveData.Money = 0;

        OnPassLv1.Invoke();
        GamePassEffect.Instance.Play(GamePassEffect.EffectType.PassLv1);
    }

    public void CostMoneyPassLv2()
    {
        if(GameManager.Instance.saveData.Money < 1000000000)
        {
            return;
        }

        // Lv2 costs exactly 1,000,000,000; Lv2Passed reaches PlayerPrefs at the next save, such as
        // the five-second autosave.
        GameManager.Instance.saveData.Money -= 1000000000;


        GameManager.Instance.saveData.Lv2Passed = true;

        OnPassLv2.Invoke();
        OnPassLv2Every.Invoke();
    }
}
