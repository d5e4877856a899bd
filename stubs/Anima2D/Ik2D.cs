// Stand-in for the Anima2D package: Ik2D, the base of the IK components. An enabled one solves in LateUpdate;
// IkGroup turns them off and calls UpdateIK itself.
using UnityEngine;

namespace Anima2D
{
    public abstract class Ik2D : MonoBehaviour
    {
        /// <summary>The point the chain's tip reaches for.</summary>
        public Transform target;

        /// <summary>The solver this component runs, set up with its root bone and chain length.</summary>
        protected abstract IkSolver2D solver { get; }

        void LateUpdate()
        {
            UpdateIK();
        }

        /// <summary>Gives the solver the target's position and runs it once.</summary>
        public void UpdateIK()
        {
            IkSolver2D s = solver;
            if (s == null || !target) return;
            s.targetPosition = target.position;
            s.Update();
        }
    }
}
