/*
 * A PeopleBase step that, on Enter, applies every configured operation in order to each listed
 * Animation: play the default clip, play a named clip, or stop. It then calls Exit straight away.
 */
using System;
using UnityEngine;

namespace People
{
    public class PeopleAnimation : PeopleBase
    {
        [Serializable]
        public class OperStr
        {
            public Oper oper;
            /// <summary>
            /// Read only by the PlayByName operation. The other operations ignore it.
            /// </summary>
            public string PlayByName;
        }

        [ArrayEx]
        public Animation[] animations = new Animation[1];
        public OperStr[] opers;
        public enum Oper
        {
            Play, PlayByName, Stop,
        }

        public override void Enter()
        {
            base.Enter();
            // Animations are the outer loop, so each Animation gets the whole opers list in order.
            // A Stop listed after a Play therefore cancels that Play on the same Animation.
            foreach (var item in animations)
            {
                foreach (var oper in opers)
                {
                    switch (oper.oper)
                    {
                        case Oper.Play:
                            item.Play();
                            break;
                        case Oper.PlayByName:
                            item.Play(oper.PlayByName);
                            break;
                        case Oper.Stop:
                            item.Stop();
                            break;
                        default:
                            break;
                    }
                }
            }
            // Called as soon as playback starts, without waiting for any clip to finish.
            Exit();
        }
    }
}
