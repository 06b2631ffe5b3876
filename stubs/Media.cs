// Stand-in for Unity's animation, sound, canvas group and 2D physics components. What a player
// would see or hear is printed, one line a call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An animation clip as the host describes it: a name, a length and events at set times, each
    /// called with the animator's object.
    /// </summary>
    public class Clip
    {
        public readonly string name;
        public readonly float length;
        public readonly (float time, Action<GameObject> call)[] events;

        public Clip(string name, float length, params (float, Action<GameObject>)[] events)
        {
            this.name = name;
            this.length = length;
            this.events = events;
        }
    }

    /// <summary>
    /// A trigger or Play starts the clip of that name; the first clip starts when the animator is
    /// enabled; time runs at speed and events fire as their time passes.
    /// </summary>
    public class Animator : Behaviour
    {
        public List<Clip> clips = new List<Clip>();
        public float speed = 1;
        Clip current;
        float t;

        public void SetTrigger(string name) => Play(name);

        public void Play(string stateName)
        {
            var clip = clips.Find(c => c.name == stateName);
            if (clip == null)
                return;
            if (clip.length > 0)
                Engine.Show($"[animator] {gameObject.name}: {stateName}");
            current = clip;
            t = 0;
        }

        void OnEnable()
        {
            if (clips.Count > 0)
                Play(clips[0].name);
        }

        void OnDisable() => current = null;

        void Update()
        {
            var clip = current;
            if (clip == null)
                return;
            float from = t;
            t += Time.deltaTime * speed;
            bool end = t >= clip.length;
            foreach (var (time, call) in clip.events)
                if (current == clip && time >= from && (time < t || end))
                    call(gameObject);
            if (end && current == clip)
                current = null;
        }
    }

    public class Animation : Behaviour
    {
        public string clip = "";

        public void Play() => Play(clip);

        public void Play(string animation) => Engine.Show($"[animation] {gameObject.name}: play {animation}");

        public void Stop() => Engine.Show($"[animation] {gameObject.name}: stop");
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute)
                Engine.Show($"[sound] {clip?.name}");
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    /// <summary>
    /// A box of the given size around the object's position.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}
