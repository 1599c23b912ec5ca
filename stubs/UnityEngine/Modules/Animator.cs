// Stand-in for Unity's UnityEngine.Animator (engine), written from the game's calls.
namespace UnityEngine
{
    /// <summary>Keeps the state that is set: Play records the state name (no clips run here).</summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;

        private string m_State;

        public void Play(string stateName)
        {
            m_State = stateName;
        }

        public void StopPlayback() { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_State, speed);
        }

        /// <summary>One clip (named after the played state) once a state is played, else none.</summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            if (m_State == null)
                return new AnimatorClipInfo[0];
            return new[] { new AnimatorClipInfo(new AnimationClip { name = m_State }) };
        }
    }

    /// <summary>The played state: its name, the animator's speed; clips have no length here.</summary>
    public struct AnimatorStateInfo
    {
        private readonly string m_Name;

        public AnimatorStateInfo(string name, float speed)
        {
            m_Name = name;
            this.speed = speed;
        }

        public float speed { get; private set; }
        public float speedMultiplier { get { return 1f; } }
        public float length { get { return 0f; } }

        public bool IsName(string name) { return m_Name == name; }
    }

    public struct AnimatorClipInfo
    {
        public AnimatorClipInfo(AnimationClip clip) { this.clip = clip; }

        public AnimationClip clip { get; private set; }
    }
}
