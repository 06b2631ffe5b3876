/*
 * A three-stage processing station fed by the lift. When the lift is idle and holding money,
 * InputRun takes all of it into this station's MoneyHere and triggers U1. Run2 then ends the busy
 * state, plays U2 at a level-scaled speed and replays a queued request. Run2End stops U2, and Run3
 * triggers U3. After OnHIre, Update starts a run on any frame that InputPrepare allows.
 */
using UnityEngine;


public class ObjU : MonoBehaviour
{
    public Animator U1;
    public Animator U2;
    public Animator U3;
    public float everyLevelSpeed = 0.1f;


    public GameObject Boss;
    Transform bossPos;
    MoneyHere moneyHere;
    Upgradable levelState;
    [SerializeField]
    Lift lift;
    bool autoLoop;
    bool inProcess;
    bool inputRun;
    bool hired;
    // Start is called before the first frame update
    void Start()
    {
        moneyHere = GetComponent<MoneyHere>();
        levelState = GetComponent<Upgradable>();
        bossPos = transform.Find("BossPos");
        StopU2();
    }

    /// <summary>
    /// 雇佣boss时
    /// </summary>
    public void OnHIre()
    {

        if (hired)
        {
            return;
        }
        hired = true;
        Instantiate(Boss, bossPos);
        autoLoop = true;
    }

    public bool InputPrepare
    {
        get
        {
            // Needs money in the lift, an idle station and a lift that is not moving.
            if (lift.moneyHere.money <= 0)
            {
                return false;
            }
            if (inProcess)
            {
                return false;
            }
            if (lift.inProcess)
            {
                return false;
            }
            return true;
        }
    }

    private void Update()
    {
        if (!autoLoop)
        {
            return;
        }

        if (!InputPrepare)
        {
            return;
        }

        InputRun();
    }

    [ContextMenu("Run")]
    public void InputRun()
    {

        if (inProcess)
        {
            // A request while busy is kept and replayed by Run2.
            inputRun = true;
            return;
        }

        // Returning here leaves nothing queued.
        if (lift.inProcess || lift.moneyHere.money == 0)
        {
            return;
        }

        moneyHere.MoneyIn(lift.moneyHere.MoneyOut());

        Run1();
    }


    public void Run1()
    {
        inProcess = true;
        U1.SetTrigger("run");
    }
    void StopU2()
    {
        // Speed 0 freezes U2 until PlayU2 runs.
        U2.speed = 0;
    }
    void PlayU2()
    {
        // At level 5 with the 0.1 default, the speed is 1.5.
        U2.speed = 1 + everyLevelSpeed * levelState.level;
    }
    public void Run2()
    {
        inProcess = false;
        PlayU2();
        U2.SetTrigger("run");

        // A run asked for during the batch starts now.
        if (inputRun)
        {
            inputRun = false;
            InputRun();
        }
    }

    public void Run2End()
    {
        StopU2();
    }


    public void Run3()
    {
        U3.SetTrigger("run");
    }
}
