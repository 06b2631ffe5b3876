/*
 * When the lift's trigger enters a floor collider, moves all of that WorkSpace's money into the
 * lift's stash.
 */
using UnityEngine;

public class LiftTrigger : MonoBehaviour
{
    Lift lift;
    private void Start()
    {
        lift = GetComponentInParent<Lift>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        long money =collision.GetComponentInParent<WorkSpace>().moneyHere.MoneyOut();

        lift.moneyHere.MoneyIn(money);
    }
}
