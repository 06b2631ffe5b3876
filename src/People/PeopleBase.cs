using UnityEngine;
using UnityEngine.Events;

namespace People
{
    /// <summary>
    /// Base of the people triggers and actions: Enter and Exit raise the events joined to them.
    /// </summary>
    public class PeopleBase : MonoBehaviour
    {
        public UnityEvent OnEnter;
        public UnityEvent OnExit;

        public virtual void Enter()
        {
            OnEnter.Invoke();
        }

        public virtual void Exit()
        {
            OnExit.Invoke();
        }
    }
}
