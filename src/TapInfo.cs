/*
 * Each frame shows or hides this CanvasGroup through alpha alone, by whether a linked target is
 * ready for input. The Lift case also needs money waiting at its new workspace. When several
 * targets are set, they are checked in order and the last one (workSpace) decides.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(CanvasGroup))]
public class TapInfo : MonoBehaviour
{
    CanvasGroup cg;
    public ObjU objU;
    public Lift lift;
    public WorkSpace workSpace;
    void Awake()
    {
        cg = GetComponent<CanvasGroup>();
    }

    // Update is called once per frame
    void Update()
    {
        // Each else pairs with the inner if, so a null target leaves alpha untouched.
        if (objU)
            if (objU.InputPrepare)
                cg.alpha = 1;
            else
                cg.alpha = 0;
        if (lift)
            if (lift.InputPrepare && lift.workSpaceNew.moneyHere.money != 0)
                cg.alpha = 1;
            else
                cg.alpha = 0;
        if (workSpace)
            if (workSpace.InputPrepare)
                cg.alpha = 1;
            else
                cg.alpha = 0;
    }
}
