using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves a panel up or down by triggering the given animator.
/// </summary>
public class UIMoveArray : MonoBehaviour
{
    public Button Up;
    public Button Down;
    public Animator controlAni;
    // Start is called before the first frame update
    void Start()
    {
        Up.onClick.AddListener(() => ToUp());
        Down.onClick.AddListener(() => ToDown());
    }

    void ToDown()
    {
        controlAni.SetTrigger("toDown");
    }

    void ToUp()
    {
        controlAni.SetTrigger("toUp");
    }
}
