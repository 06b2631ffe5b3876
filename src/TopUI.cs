/*
 * Top-bar test tools. The test button is hidden outside Normal run mode. ResetGame wipes
 * PlayerPrefs, zeroes money and Lv2Passed, and reloads scene Game0. Money90000000000X adds
 * 90,000,000,000,000 and then doubles the total.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TopUI : MonoBehaviour
{
    public GameObject TestButton;
    // Start is called before the first frame update
    void Start()
    {
        if (GameManager.Instance.runMode != GameManager.RunMode.Normal)
            TestButton.SetActive(false);
    }

    public void ResetGame()
    {
        PlayerPrefs.DeleteAll();
        // DeleteAll clears only stored prefs, so the in-memory save values are reset as well.
        GameManager.Instance.saveData.Money = 0;
        GameManager.Instance.saveData.Lv2Passed = false;
        SceneManager.LoadScene("Game0");
    }

    public void Money90000000000X()
    {
        var save = GameManager.Instance.saveData;
        save.Money = save.Money + 90000000000000;
        save.Money *= 2;
        MarkWindow.Instance.Show();
    }
}
