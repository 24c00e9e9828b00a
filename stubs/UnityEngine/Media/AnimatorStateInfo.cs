// Stand-in for UnityEngine.AnimatorStateInfo, written for this project from the game's calls.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private int m_FullPath;
        private int m_Name;
        private float m_Length;
        private float m_NormalizedTime;

        internal AnimatorStateInfo(int fullPathHash, int shortNameHash, float length, float normalizedTime)
        {
            m_FullPath = fullPathHash;
            m_Name = shortNameHash;
            m_Length = length;
            m_NormalizedTime = normalizedTime;
        }

        /// <summary>True when name is the state's name or its full path ("Layer.State").</summary>
        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return hash == m_FullPath || hash == m_Name;
        }

        public int shortNameHash => m_Name;

        /// <summary>Time in the state as a fraction of its length: the integer part counts the loops done.</summary>
        public float normalizedTime => m_NormalizedTime;

        /// <summary>The state's length in seconds.</summary>
        public float length => m_Length;
    }
}
