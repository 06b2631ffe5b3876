/*
 * Sends analytics events by id. TriggerEventPara adds one entry, keyed by the saved level scene
 * name, whose value is the parent's sibling index.
 */
using UnityEngine;

public class AnalysisUI : MonoBehaviour
{
    public void TriggerEvent(string c)
    {
        TJGsa.Event(new TJGsa.Param { id= c });
    }

    public void TriggerEventPara(string c)
    {
        TJGsa.Event(new TJGsa.Param { id = c,dic=new System.Collections.Generic.Dictionary<string, string>
        { 
            { GameManager.Instance.saveData.levelSceneName,transform.parent.GetSiblingIndex().ToString() }
        } });
    }
}
