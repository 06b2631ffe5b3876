/*
 * Starts a game from the menu. With no stored save it fires NoSaveData; otherwise it reopens the
 * saved scene and applies the save to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Launch : MonoBehaviour
{
    public UnityEvent NoSaveData;



    public void GameLaunch()
    {
        if(!PlayerPrefs.HasKey("SaveData"))
        {
            NoSaveData.Invoke();
        }
        else
        {
            // Runs on GameManager rather than here, since this component's scene is unloaded by
            // the very load it waits for.
            GameManager.Instance.StartCoroutine(LoadLaunchProcess());
        }
    }

    IEnumerator LoadLaunchProcess()
    {
        
        string sceneName = GameManager.Instance.saveData.levelSceneName;
        Debug.LogError("1"+Time.time);

        yield return SceneManager.LoadSceneAsync(sceneName);

        Debug.LogError("2" + Time.time);
        // One extra frame passes before the Upgradable data is written into the new scene's
        // objects.
        yield return null;

        GameManager.Instance.saveData.LoadSceneObj();
    }
    [ContextMenu("GameLaunchNew")]
    public void GameLaunchNew()
    {
        NoSaveData.Invoke();
    }
    [ContextMenu("GameLaunchLoad")]
    public void GameLaunchLoad()
    {
        // The save is applied after the scene has loaded, as in GameLaunch.
        GameManager.Instance.StartCoroutine(LoadLaunchProcess());
    }


}
