// Stand-in for the cover-shooter asset's IK settings of ThirdPersonCover.CharacterMotor, written from the game's calls.
using UnityEngine;

namespace ThirdPersonCover
{
    public class IKSettings
    {
        public Transform HitBone;
        public Transform LeftHand;
        public Transform RightHand;
        public Transform Sight;
        public IKBone[] AimBones = new IKBone[0];
        public IKBone[] SightBones = new IKBone[0];
        public IKBone[] LeftArmBones = new IKBone[0];
        public IKBone[] RecoilBones = new IKBone[0];
    }
}
