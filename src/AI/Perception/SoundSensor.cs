/*
 * Detects only SoundTrigger signals; every other trigger type returns false.
 */
using UnityEngine;

namespace AI.Perception
{
    public class SoundSensor : AbstractSensor
    {
        public float hearDistance = 0;

        public override void Init() {}

        protected override bool TestTrigger(AbstractTrigger trigger)
        {
            if (trigger is SoundTrigger)
            {
                SoundTrigger st = trigger as SoundTrigger;
                // A sound is heard when the gap is less than the sound's spread plus this sensor's
                // range; with caseDistance 5 and hearDistance 3, anything closer than 8 is heard.
                float distance = Vector3.Distance(transform.position, st.transform.position);
                //听觉范围决定了敌人是否能听到传感器发出的声音。
                //如果敌人接近感器，会认为听到了传感器发出的声音。
                return st.caseDistance + hearDistance > distance;
            }
            return false;
        }


    }

}
