/*
 * Solves a 2D bone chain by cyclic coordinate descent. It first records each pose's local rotation
 * and its position in root space. Then, for each iteration, it walks the chain from tip to root
 * and rotates each joint about z so the chain's end point swings toward the target. Rotations
 * accumulate in solverRotation. The joints beyond the rotated one, and the end point, turn with
 * it, so later steps see the updated chain.
 */
using UnityEngine;

namespace Anima2D
{
    [System.Serializable]
    public class IkSolver2DCCD : IkSolver2D
    {
        public int iterations = 10;
        public float damping = 0.8f;

        protected override void DoSolverUpdate()
        {
            if (!rootBone) return;

            for (int i = 0; i < solverPoses.Count; i++)
            {
                var solverPose = solverPoses[i];
                if (solverPose == null) continue;
                if (!solverPose.bone) continue;

                solverPose.solverRotation = solverPose.bone.transform.localRotation;

                solverPose.solverPosition = rootBone.transform.InverseTransformPoint(
                        solverPose.bone.transform.position);
            }

            var endPointPosition =
                rootBone.transform.InverseTransformPoint(solverPoses[solverPoses.Count - 1].bone.endPosition);
            var rootSpaceTargetPosition = rootBone.transform.InverseTransformPoint(targetPosition);
            damping = Mathf.Clamp01(damping);
            // Maps damping to the fraction of each correcting angle that is applied: damping 0
            // gives 1 (the full angle), 0.8 gives 1 - 0.792 = 0.208, and 1 gives 0.01.
            var dampMul = 1f - Mathf.Lerp(0f, 0.99f, damping);

            for (var iter = 0; iter < iterations; ++iter)
                for (var i = solverPoses.Count - 1; i >= 0; --i)
                {
                    var solverPose = solverPoses[i];
                    var toTarget = rootSpaceTargetPosition - solverPose.solverPosition;
                    var toHandle = endPointPosition - solverPose.solverPosition;

                    // Zeroing z keeps both vectors in the xy plane, so SignedAngle about forward
                    // measures a pure 2D turn.
                    toTarget.z = 0;
                    toHandle.z = 0;

                    var solverRotation = Quaternion.AngleAxis(
                        MathUtils.SignedAngle(toHandle, toTarget, Vector3.forward) * dampMul, Vector3.forward);

                    solverPose.solverRotation = solverPose.solverRotation * solverRotation;

                    var solverPosition = solverPose.solverPosition;

                    endPointPosition = RotatePositionFrom(endPointPosition, solverPosition, solverRotation);

                    // Only poses after i, nearer the tip, move; pose i is the pivot, and poses
                    // before it keep their positions.
                    for (var j = solverPoses.Count - 1; j > i; --j)
                    {
                        var pose = solverPoses[j];

                        pose.solverPosition = RotatePositionFrom(pose.solverPosition, solverPosition, solverRotation);
                    }
                }
        }

        /// <summary>
        /// Rotates position about pivot: (2,0,0) turned 90° about z around (1,0,0) gives (1,1,0).
        /// </summary>
        Vector3 RotatePositionFrom(Vector3 position, Vector3 pivot, Quaternion rotation)
        {
            var result = position - pivot;

            result = rotation * result;

            return pivot + result;
        }
    }
}
