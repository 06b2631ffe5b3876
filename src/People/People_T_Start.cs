using UnityEngine;

namespace People
{
    /// <summary>
    /// Fires Enter then Exit once at Start.
    /// </summary>
    public class People_T_Start : PeopleBase
    {
        [ContextMenu("Start")]
        void Start()
        {

            Enter();
            Exit();

        }
    }
}
