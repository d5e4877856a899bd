/*
 * Bundles default animation names for five basic actions; Serializable lets Unity save and edit
 * them wherever the class is embedded.
 */
using UnityEngine;

namespace Assets.Scripts.AI.FSM.Common
{
    [System.Serializable]
    public class AnimationParams
    {
        public string Idle = "idle";
        public string Dead = "dead";
        public string Run = "run";
        public string Walk = "walk";
        public string Attack = "attack";
    }

}
