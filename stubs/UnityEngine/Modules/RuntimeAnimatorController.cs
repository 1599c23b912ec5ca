// Stand-in for Unity's UnityEngine.RuntimeAnimatorController and AnimatorOverrideController (engine), written from the game's calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    /// <summary>A controller on top of another, with clips replaced by name.</summary>
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        private readonly Dictionary<string, AnimationClip> m_Overrides = new Dictionary<string, AnimationClip>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            get { return m_Overrides.TryGetValue(name, out AnimationClip c) ? c : null; }
            set { m_Overrides[name] = value; }
        }
    }
}
