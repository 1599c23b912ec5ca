// Stand-in for Unity's UnityEngine.Animator (engine), written from the game's calls.
namespace UnityEngine
{
    /// <summary>Keeps the state that is set: Play records that a state plays (no clips run here).</summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;

        private bool m_Playing;

        public void Play(string stateName)
        {
            m_Playing = true;
        }

        public void StopPlayback() { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(speed);
        }

        /// <summary>One clip once a state is played, else none.</summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return new AnimatorClipInfo[m_Playing ? 1 : 0];
        }
    }

    /// <summary>The played state: the animator's speed; clips have no length here.</summary>
    public struct AnimatorStateInfo
    {
        public AnimatorStateInfo(float speed) { this.speed = speed; }

        public float speed { get; }
        public float speedMultiplier { get { return 1f; } }
        public float length { get { return 0f; } }
    }

    public struct AnimatorClipInfo
    {
    }
}
