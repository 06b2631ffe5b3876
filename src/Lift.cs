/*
 * Moves the lift between Top and a Bottom that follows the last unlocked floor. Each run descends
 * with its trigger on, waits bottomWait seconds and climbs back. It then starts again if a run was
 * requested meanwhile or a hired boss keeps it looping. LiftTrigger uses the enabled trigger to
 * collect floor money into moneyHere, and ObjU reads inProcess to wait for the lift.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Lift : SingleMono<Lift>
{
    public float runSpeed = 2;
    public float everyLevelExSpeed =0.5f;
    public float bottomWait = 1;

    public GameObject Boss;

    public Transform LiftObj;

    public Transform Top;
    public Transform Bottom;
    internal     MoneyHere moneyHere;
    Transform bossPos;
    Upgradable levelState;
    bool hired;

    public WorkSpace workSpaceNew;
    bool autoLoop;
    internal bool inProcess ;
    bool inputRun;

    [SerializeField]
    Collider2D physicsTrigger;
    // Start is called before the first frame update
    void Start()
    {
        levelState = GetComponent<Upgradable>();
        bossPos = transform.Find("LiftObj").Find("BossPos");
        moneyHere = GetComponent<MoneyHere>();
    }

    public void OnHIre()
    {
        if (hired)
        {
            return;
        }
        hired = true;


        Instantiate(Boss, bossPos);
        autoLoop = true;
        InputRun();

    }

    public void OnNewWorkSpaceUnlock(Transform t,WorkSpace workSpace)
    {
        workSpaceNew = workSpace;
        // Only y changes, so the bottom stop keeps its horizontal position.
        Vector3 pos = Bottom.position;

        pos.y = t.position.y;
        Bottom.position = pos;
    }

    public bool InputPrepare
    {
        get
        {
            if(inProcess)
            {
                return false;
            }
            return true;
        }
    }

    [ContextMenu("Run")]
    public void InputRun()
    {
        if (inProcess)
        {
            // A request during a run is queued once and replayed after the climb.
            inputRun = true;
            return;
        }

        StartCoroutine(RunProcess());
    }

    public float Speed
    {
        get
        {
            // Speed grows with the Upgradable level: 2 + 0.5 × 3 gives 3.5 units per second at
            // level 3.
            return runSpeed + everyLevelExSpeed * levelState.level;
        }
    }

    IEnumerator RunProcess()
    {
        inProcess = true;
        // The trigger is on only while descending, so floors pay out on the way down.
        physicsTrigger.enabled = true;
        while (LiftObj.position.y > Bottom.position.y)
        {
            LiftObj.Translate(Vector3.down*Time.deltaTime* Speed);
            yield return null;
        }

        physicsTrigger.enabled = false;
        //停留一段时间
        yield return new WaitForSeconds(bottomWait);


        while (LiftObj.position.y < Top.position.y)
        {
            LiftObj.Translate(Vector3.up * Time.deltaTime * Speed);
            yield return null;
        }

        // Cleared before the half-second pause, so ObjU can take the money during it.
        inProcess = false;

        yield return new WaitForSeconds(0.5f);

        if (inputRun)
        {
            inputRun = false;
            InputRun();
        }
        else
        {
            if (autoLoop)
            {
                InputRun();
            }
        }




    }

}
