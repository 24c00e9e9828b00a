// Stand-in for UnityEngine.RectOffset, written for this project from the game's calls (layout padding).
using System;

namespace UnityEngine
{
    [Serializable]
    public class RectOffset
    {
        [SerializeField]
        private int m_Left;

        [SerializeField]
        private int m_Right;

        [SerializeField]
        private int m_Top;

        [SerializeField]
        private int m_Bottom;

        public RectOffset()
        {
        }

        public int left
        {
            get => m_Left;
            set => m_Left = value;
        }

        public int right
        {
            get => m_Right;
            set => m_Right = value;
        }

        public int top
        {
            get => m_Top;
            set => m_Top = value;
        }

        public int bottom
        {
            get => m_Bottom;
            set => m_Bottom = value;
        }

        /// <summary>
        /// Unity's RectOffset also has vertical (top plus bottom), which this stub lacks.
        /// </summary>
        public int horizontal => m_Left + m_Right;

        public override string ToString() => $"RectOffset (l:{left} r:{right} t:{top} b:{bottom})";
    }
}
