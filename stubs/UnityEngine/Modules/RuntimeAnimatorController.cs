// Stand-in for Unity's UnityEngine.RuntimeAnimatorController and AnimatorOverrideController (engine), written from the game's calls.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    /// <summary>A controller on top of another; the clips it replaces are not played here.</summary>
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name] { set { } }
    }
}
