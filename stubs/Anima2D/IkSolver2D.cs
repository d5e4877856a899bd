// Stand-in for the Anima2D package: IkSolver2D, the base of the IK solvers. The chain is rootBone and, below
// it, in each bone the first child that holds a Bone2D, numBones bones in all. Update starts one pose per bone
// from it (world position, local rotation), runs DoSolverUpdate and gives each bone its solved rotation as its
// local rotation.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Anima2D
{
    [Serializable]
    public abstract class IkSolver2D
    {
        [Serializable]
        public class SolverPose
        {
            public Bone2D bone;
            public Vector3 solverPosition;
            public Quaternion solverRotation = Quaternion.identity;
        }

        public Bone2D rootBone;
        [SerializeField] internal int numBones = 2;
        public List<SolverPose> solverPoses = new List<SolverPose>();
        public Vector3 targetPosition;

        public void Update()
        {
            solverPoses.Clear();
            Bone2D bone = rootBone;
            for (int i = 0; i < numBones && bone; i++)
            {
                solverPoses.Add(new SolverPose
                {
                    bone = bone,
                    solverPosition = bone.transform.position,
                    solverRotation = bone.transform.localRotation
                });
                bone = ChildBone(bone);
            }
            if (solverPoses.Count == 0) return;

            DoSolverUpdate();

            foreach (SolverPose pose in solverPoses)
                if (pose.bone) pose.bone.transform.localRotation = pose.solverRotation;
        }

        protected abstract void DoSolverUpdate();

        static Bone2D ChildBone(Bone2D bone)
        {
            foreach (Transform child in bone.transform.children)
            {
                Bone2D b = child.GetComponent<Bone2D>();
                if (b) return b;
            }
            return null;
        }
    }
}
