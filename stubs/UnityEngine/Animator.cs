// Stand-in for the Unity engine's Animator: parameters, and the clips that play registers per animator
// (the engine's animation assets are not in this repository). A clip starts when its parameter takes its
// starting value (or by Play(name); a clip with no parameter is the entry state, started when the object
// becomes active), stops when the parameter leaves it, and at each event's time calls that
// method, with its argument, on every component of the Animator's object.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        internal string parameter;
        internal object value;
        internal float length;
        internal bool loop;
        internal readonly List<(float time, string method, object argument)> events = new List<(float, string, object)>();
    }

    public class Animator : Behaviour
    {
        [SerializeField] internal List<AnimationClip> clips = new List<AnimationClip>();
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<AnimationClip, float> playing = new Dictionary<AnimationClip, float>();
        public float speed = 1;

        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        internal int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        internal float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0;
        public void SetBool(string name, bool value) => Set(name, value);
        public void SetInteger(string name, int value) => Set(name, value);
        public void SetFloat(string name, float value) => Set(name, value);
        public void SetTrigger(string name)
        {
            parameters[name] = true;
            foreach (AnimationClip c in clips.Where(c => c.parameter == name)) Begin(c);
            parameters.Remove(name);
        }
        public void Play(string stateName)
        {
            foreach (AnimationClip c in clips.Where(c => c.name == stateName)) Begin(c);
        }

        void Set(string name, object value)
        {
            parameters.TryGetValue(name, out object before);
            parameters[name] = value;
            foreach (AnimationClip c in clips.Where(c => c.parameter == name))
            {
                if (Equals(c.value, value) && !Equals(before, value)) Begin(c);
                else if (!Equals(c.value, value)) playing.Remove(c);
            }
        }

        /// <summary>The entry state: a clip with no parameter starts when the Animator's object becomes active.</summary>
        internal void Enter()
        {
            foreach (AnimationClip c in clips.Where(c => c.parameter == null)) Begin(c);
        }

        void Begin(AnimationClip c)
        {
            if (gameObject.activeInHierarchy) playing[c] = -1;
        }

        internal void ResetParameters()
        {
            parameters.Clear();
            playing.Clear();
        }

        internal void Tick(float dt)
        {
            foreach (AnimationClip c in playing.Keys.ToList())
            {
                if (!playing.TryGetValue(c, out float from)) continue;
                float to = (from < 0 ? 0 : from) + dt * speed;
                bool end = to >= c.length;
                if (end && c.loop) to -= c.length;
                playing[c] = to;
                foreach (var e in c.events)
                    if ((e.time > from && e.time <= Mathf.Min(to, c.length)) || (end && c.loop && e.time <= to))
                    {
                        if (destroyed || !gameObject.activeInHierarchy || !playing.ContainsKey(c)) return;
                        gameObject.SendMessage(e.method, e.argument, SendMessageOptions.DontRequireReceiver);
                    }
                if (end && !c.loop) playing.Remove(c);
            }
        }
    }
}
