using UnityEngine;

namespace Play
{
    /// <summary>The animation clips that the code leaves its events to (shared/animation-events.md).</summary>
    static class Clips
    {
        /// <summary>A clip that starts when parameter takes value and calls each event's method at its time.</summary>
        public static AnimationClip Add(Animator animator, string parameter, object value, float length, params (float time, string method, object argument)[] events)
        {
            var clip = new AnimationClip { name = parameter, parameter = parameter, value = value, length = length };
            clip.events.AddRange(events);
            animator.clips.Add(clip);
            return clip;
        }
    }
}
