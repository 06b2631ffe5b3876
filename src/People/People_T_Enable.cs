/*
 * Runs Enter then Exit each time the object is enabled.
 */
using UnityEngine;

namespace People
{
    public class People_T_Enable : PeopleBase
    {
        [ContextMenu("OnEnable")]
        void OnEnable()
        {
            Enter();
            Exit();
        }
    }
}
