/*
 * A worker that, on InputRun, runs from A to B over RunDuring seconds, digs for DigDuring seconds,
 * runs back, and then has its WorkSpace add money. A request arriving mid-trip is remembered and
 * starts the next trip when the current one ends. With autoLoop set, the worker keeps going by
 * itself. DigHit plays a sound and spawns an effect that is destroyed after DigHitEffectDuring
 * seconds.
 */
using System.Collections;
using UnityEngine;

public class Woker : MonoBehaviour
{
    internal Transform A;
    internal Transform B;
    Animator ani;
    internal WorkSpace workSpace;
    public VoiceClipPlay vcp;
    public bool autoLoop;
    bool inputRun;
    internal float RunDuring;
    internal float DigDuring;
    internal bool inProcess;
    [Space]
    public GameObject DigHitEffect;
    public Transform DigHitEffectPos;
    public float DigHitEffectDuring = .5f;
    private void Awake()
    {
        ani = GetComponent<Animator>();
    }

    [ContextMenu("Run")]
    public void InputRun()
    {
        if (inProcess)
        {
            // Several requests during one trip collapse into a single queued trip.
            inputRun = true;
            return;
        }

        StartCoroutine(Process());
    }

    IEnumerator Process()
    {
        inProcess = true;
        ani.SetTrigger("toRun");
        float t = 0;
        while (t < RunDuring)
        {
            yield return null;
            t += Time.deltaTime;
            // t / RunDuring can pass 1 on the last frame. Vector3.Lerp clamps it, so the worker
            // ends exactly on B.
            transform.position = Vector3.Lerp(A.position, B.position, t / RunDuring);
        }
        ani.SetTrigger("toDig");
        yield return new WaitForSeconds(DigDuring);
        ani.SetTrigger("toRunBack");
        t = 0;
        while (t < RunDuring)
        {
            yield return null;
            t += Time.deltaTime;
            transform.position = Vector3.Lerp(B.position, A.position, t / RunDuring);
        }
        ani.SetTrigger("toStand");

        yield return null;
        // Cleared before OnInsMoney and the restart, so the InputRun below starts a new coroutine
        // instead of only queuing.
        inProcess = false;
        workSpace.OnInsMoney();
        if (inputRun)
        {
            inputRun = false;
            InputRun();
        }
        else if (autoLoop)
            InputRun();
    }

    public void DigHit()
    {
        if(vcp)
        vcp.Play();
        StartCoroutine(DigHitProcess());
    }

    IEnumerator DigHitProcess()
    {
        // The effect is placed under GameHighest's transform at DigHitEffectPos.
        var ins = Instantiate(DigHitEffect, GameHighest.Instance.transform);
        ins.transform.position = DigHitEffectPos.position;
        yield return new WaitForSeconds(DigHitEffectDuring);
        Destroy(ins);
    }
}
