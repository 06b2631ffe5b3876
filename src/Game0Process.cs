/*
 * Animator controls for the intro: speed 0 pauses, speed 1 resumes, and GameBegin loads the
 * "Game1" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game0Process : MonoBehaviour
{
    Animator ani;

    private void Awake()
    {
        ani = GetComponent<Animator>();

    }

    public void AniPause()
    {
        ani.speed = 0;
    }
    public void AniContiue()
    {
        ani.speed = 1;
    }
    public void GameBegin()
    {
        SceneManager.LoadScene("Game1");
    }
}
