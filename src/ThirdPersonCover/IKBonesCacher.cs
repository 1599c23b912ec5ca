/*
 * Snapshots and restores the local pose of the transforms the motor's IK setup uses. The
 * constructor gathers the hit bone, hands, sight and the aim, sight, left-arm and recoil bones
 * into one array and saves their pose; Save re-captures it and Update writes it back.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ThirdPersonCover
{
    public class IKBonesCacher
    {
        private CharacterMotor motor;

        /// <summary>
        /// The three arrays are parallel: index i of each position and rotation array belongs to
        /// cachedTransforms[i].
        /// </summary>
        private Transform[] cachedTransforms;
        private Quaternion[] cachedRotations;
        private Vector3[] cachedLocalPositions;
        
        public IKBonesCacher(CharacterMotor _motor)
        {
            motor = _motor;

            List<Transform> cachedTrList = new List<Transform>();
            
            cachedTrList.Add(motor.IK.HitBone);
            cachedTrList.Add(motor.IK.LeftHand);
            cachedTrList.Add(motor.IK.RightHand);
            cachedTrList.Add(motor.IK.Sight);
            
            AddArray(cachedTrList, motor.IK.AimBones);
            AddArray(cachedTrList, motor.IK.SightBones);
            AddArray(cachedTrList, motor.IK.LeftArmBones);
            AddArray(cachedTrList, motor.IK.RecoilBones);
            
            // The set is fixed here; bones added to the IK lists afterwards are neither saved nor
            // restored.
            cachedTransforms = cachedTrList.ToArray();
            cachedLocalPositions = new Vector3[cachedTransforms.Length];
            cachedRotations = new Quaternion[cachedTransforms.Length];
            
            Save();
        }

        void AddArray(List<Transform> _cachedTrList, IKBone[] _bones)
        {
            for (int i = 0; i < _bones.Length; i++)
            {
                _cachedTrList.Add(_bones[i].Transform);
            }
        }

        public void Save()
        {
            for (int i = 0; i < cachedTransforms.Length; i++)
            {
                cachedLocalPositions[i] = cachedTransforms[i].localPosition; 
                cachedRotations[i] = cachedTransforms[i].localRotation;
            }
        }

        public void Update()
        {
            for (int i = 0; i < cachedTransforms.Length; i++)
            {
                // Restoring local values keeps the pose relative to each parent wherever the
                // character has moved.
                cachedTransforms[i].localPosition = cachedLocalPositions[i];
                cachedTransforms[i].localRotation = cachedRotations[i];
            }
        }
    }
}
