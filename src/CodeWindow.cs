/*
 * Redeems twelve-character codes typed into an input field against the inspector's codeStrs table,
 * where each entry matches a six-character prefix. A code that passes every check is recorded in
 * the save data by its prefix. It may then scale the player's coins and unlock the next floor
 * through GameHighest. Any failed check shows an error message and changes nothing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CodeWindow : MonoBehaviour
{
    [System.Serializable]
    public class CodeStr
    {
        public string head;
        /// <summary>
        /// Inclusive bounds for the numeric part after the prefix; a non-zero moneyP multiplies the
        /// current coins.
        /// </summary>
        public Vector2Int range;
        public float moneyP;
        public bool unLockNextFloor;
    }


    public CodeStr[] codeStrs;
    public void Show()
    {
        transform.Find("windowIns").gameObject.SetActive(true);
    }
    
    public void EnterCode(InputField text)
    {
        if(text.text.Length != 12)
        {
            ShowInfo.Instance.Show("兑换码错误");
            return;
        }
        string head = text.text.Substring(0,6);

        CodeStr findCode = codeStrs.FirstOrDefault(q=>q.head == head);
        if(findCode == null)
        {
            ShowInfo.Instance.Show("兑换码错误");
            return;
        }


        // The last six characters must parse as an int inside range; with range (100, 200), a tail
        // of 000150 is accepted.
        if (!int.TryParse(text.text.Substring(6), out int i))
        {
            ShowInfo.Instance.Show("兑换码错误");
            return;
        }


        if (i < findCode.range.x || i > findCode.range.y)
        {
            ShowInfo.Instance.Show("兑换码错误");
            return;
        }

        //判断
        GameManager.SaveData saveData = GameManager.Instance.saveData;
        // Only one code per prefix ever counts, and the prefix is recorded before any reward is
        // paid.
        if (saveData.codeUsed.Contains(head))
        {
            ShowInfo.Instance.Show("已使用同类型兑换码");
            return;
        }

        saveData.codeUsed.Add(head);

        if (findCode.moneyP != 0f)
        {
            // Sets coins to Money times moneyP by adding the difference with the coin effect: 1000
            // coins and moneyP 1.5 add 500, giving 1500.
            long moneyAdd = (long)(saveData.Money * findCode.moneyP);
            saveData.MoneyAddWithEffect(moneyAdd - saveData.Money);
            ShowInfo.Instance.Show("取得了金币奖励!");
        }

        if (findCode.unLockNextFloor)
        {
            GameHighest.Instance.UnlockNextFloor();
            ShowInfo.Instance.Show("直接解锁下一层!");
        }

    }
}
