/*
 * Runs Enter then Exit when a 2D collision or trigger begins. The matching kind must be switched
 * on and the other object's tag must match exactly. Both kinds share one counter, so
 * triggerCountMax caps all firings together.
 */
using UnityEngine;

namespace People
{
    public class People_T_Physics2D : PeopleBase
    {
        public bool CollisionEnter;
        [ConditionHideBool("CollisionEnter",false)]
        public string CollisionTag;
        public bool TriggerEnter;
        [ConditionHideBool("TriggerEnter", false)]
        public string TriggerTag;
        /// <summary>
        /// Zero or negative means no limit. With 3, the fourth matching hit is rejected.
        /// </summary>
        public int triggerCountMax = -1;
        int triggerCountCur;

        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (!CollisionEnter)
                return;
            if (collision.gameObject.tag != CollisionTag)
                return;
            if (!CountCompute())
                return;
            Enter();
            Exit();

        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (!TriggerEnter)
                return;
            if (collision.tag != TriggerTag)
                return;
            if (!CountCompute())
                return;
            Enter();
            Exit();
        }

        bool CountCompute()
        {
            // The count rises before the check, so rejected hits past the cap keep incrementing
            // it.
            triggerCountCur++;
            if (triggerCountMax > 0 && triggerCountCur > triggerCountMax)
                return false;
            return true;
        }
    }
}
