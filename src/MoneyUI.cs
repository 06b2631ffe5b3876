/*
 * Shows the saved coin total and animates gains. It listens to SaveData.moneyChanged: argument 0
 * refreshes the text at once. Any other value flies a coin to effectPosB over effectDuring seconds
 * and refreshes the text when it lands.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoneyUI : MonoBehaviour
{
    public Text moneyText;

    public GameObject effectPerfab;
    public Transform effectPosA;
    public Transform effectPosA2;
    public Transform effectPosB;
    public float effectDuring = 1f;
    private void Start()
    {
        FreshMoney();
        GameManager.Instance.saveData.moneyChanged+= SaveData_moneyChanged;
    }

    private void OnDestroy()
    {
        // Unsubscribing keeps the save data from calling into a destroyed UI.
        GameManager.Instance.saveData.moneyChanged -= SaveData_moneyChanged;
    }

    private void SaveData_moneyChanged(int effectPos)
    {
        if(effectPos == 0)
        {
            FreshMoney();
        }
        else
        {
            FreshMoneyByEffect(effectPos);
        }
    }

    void FreshMoney()
    {
        moneyText.text = GameManager.Instance.saveData.Money.Money2Show();
    }
    [ContextMenu("TestEffect")]
    public void FreshMoneyByEffectTest()
    {
        GameManager.Instance.saveData.MoneyAddWithEffect(5);
    }
    void FreshMoneyByEffect(int effectPos)
    {
        StartCoroutine(EffectProcess(effectPos));
    }

    IEnumerator EffectProcess(int effectPos)
    {
        GameObject ins = Instantiate(effectPerfab, transform);
        // Only 1 picks effectPosA; every other non-zero value uses effectPosA2.
        Transform posA = effectPos == 1 ? effectPosA : effectPosA2;
        ins.transform.position = posA.position;
        ins.SetActive(true);
        float t= 0;
        while(t<effectDuring)
        {
            yield return null;
            t += Time.deltaTime;
            // Vector3.Lerp clamps the fraction, so the last step stops at effectPosB; with
            // effectDuring 1, the coin is halfway at 0.5 s.
            ins.transform.position = Vector3.Lerp(posA.position, effectPosB.position, t/effectDuring);
        }
        Destroy(ins);
        // The total is read when the coin lands, so changes made during the flight are shown.
        FreshMoney();
    }
}
