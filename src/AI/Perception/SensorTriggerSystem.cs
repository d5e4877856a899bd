using System.Collections.Generic;
namespace AI.Perception
{
    /// <summary>
    /// 感知系统: keeps the registered sensors and triggers, and each Update tests every sensor
    /// against every trigger.
    /// </summary>
    public class SensorTriggerSystem : MonoSingleton<SensorTriggerSystem>
    {
        private List<AbstractSensor> sensors = new List<AbstractSensor>();
        private List<AbstractTrigger> triggers = new List<AbstractTrigger>();

        public void AddSensor(AbstractSensor sensor)
        {
            sensors.Add(sensor);
        }

        public void AddTrigger(AbstractTrigger trigger)
        {
            triggers.Add(trigger);
        }

        /// <summary>
        /// Sensors and triggers flagged isRemove are dropped before the test round; a disabled
        /// trigger is not sensed.
        /// </summary>
        private void Update()
        {
            sensors.RemoveAll(s => s.isRemove);
            triggers.RemoveAll(t => t.isRemove);
            for (int i = 0; i < sensors.Count; i++)
            {
                sensors[i].OnTestTrigger(triggers.FindAll(t => t.enabled));
            }
        }
    }
}
