/*
 * Solves a two-bone limb directly. The law of cosines on the two bone lengths and the
 * root-to-target distance in the xy plane gives the bend angles. The upper bone's z rotation is
 * the target direction, measured in the root's parent space, minus the upper angle; the lower bone
 * gets the lower angle. flip mirrors the bend.
 */
using UnityEngine;

namespace Anima2D
{
	[System.Serializable]
	public class IkSolver2DLimb : IkSolver2D 
	{
		public bool flip = false;
		
		protected override void DoSolverUpdate()
		{
			if(!rootBone) return;
			if(solverPoses.Count != 2) return;
			
			SolverPose upperArm = solverPoses[0];
			SolverPose lowerArm = solverPoses[1];
			
			Vector3 dir = targetPosition - rootBone.transform.position;
			dir.z = 0;
			
			float length = dir.magnitude;
			
			float angleUpperArm = 0f;
            float angleLowerArm = 0f;

            float sqrLength = dir.sqrMagnitude;
			float sqrUpperArm = upperArm.bone.length * upperArm.bone.length;
			float sqrLowerArm = lowerArm.bone.length * lowerArm.bone.length;
			
			// With both bones of length 1 and the target √2 away, cosUpper = (2+1-1)/(2·1·1.414) ≈
			// 0.707, giving 45°, and cosLower = (2-1-1)/2 = 0, giving 90°.
			float cosUpperArm = (sqrLength+sqrUpperArm-sqrLowerArm) / (2f*upperArm.bone.length*length);
			float cosLowerArm = (sqrLength-sqrUpperArm-sqrLowerArm) / (2f*upperArm.bone.length*lowerArm.bone.length);
			
			// An unreachable or too-close target pushes a cosine outside [-1,1], and a zero
			// distance gives NaN or infinity, which also fails these tests; both angles then stay
			// 0 and the chain points straight at the target.
			if(cosUpperArm >= -1f && cosUpperArm <= 1f && cosLowerArm >= -1f && cosLowerArm <= 1f)
			{
				angleUpperArm = Mathf.Acos(cosUpperArm)*Mathf.Rad2Deg;
				angleLowerArm = Mathf.Acos(cosLowerArm)*Mathf.Rad2Deg;
			}
			
			float dirFactor = flip ? -1f : 1f;
			
			// Projected onto the root's plane and then taken into the parent's space, so the angle
			// is measured the same way as the local rotation it sets.
			Vector3 localDir = Vector3.ProjectOnPlane(targetPosition-rootBone.transform.position,rootBone.transform.forward);
			if(rootBone.transform.parent)
			{
				localDir = rootBone.transform.parent.InverseTransformDirection(localDir);
			}
			
			float angle = Mathf.Atan2(localDir.y,localDir.x)*Mathf.Rad2Deg;
			
			upperArm.solverRotation = Quaternion.Euler(0f,0f,angle-(dirFactor*angleUpperArm));
			lowerArm.solverRotation = Quaternion.Euler(0f,0f,(dirFactor*angleLowerArm));
		}
	}
}
