/*
 * Holds source and target bone root references set in the Inspector.
 */
using UnityEngine;

public class BonesTransformTransfer : MonoBehaviour {
    public Transform SourceRootBones;
    public Transform TargetRootBones;
}
