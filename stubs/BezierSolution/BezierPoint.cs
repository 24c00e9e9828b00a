// Stand-in for BezierSolution, written for this project from the game's calls.
using UnityEngine;

namespace BezierSolution
{
    /// <summary>
    /// An end point of a spline (a child object of the BezierSpline) with its two control points, kept in
    /// the point's local space. Mirrored (default): setting one control point puts the other opposite to it;
    /// Aligned: the other keeps its length on the opposite side; Free: independent.
    /// </summary>
    public class BezierPoint : MonoBehaviour
    {
        public enum HandleMode
        {
            Free,
            Aligned,
            Mirrored
        }

        [SerializeField]
        private Vector3 m_precedingControlPointLocalPosition = new Vector3(-1f, 0f, 0f);

        [SerializeField]
        private Vector3 m_followingControlPointLocalPosition = new Vector3(1f, 0f, 0f);

        [SerializeField]
        private HandleMode m_handleMode = HandleMode.Mirrored;

        public HandleMode handleMode
        {
            get { return m_handleMode; }
            set
            {
                m_handleMode = value;
                if (value != HandleMode.Free)
                    followingControlPointLocalPosition = m_followingControlPointLocalPosition;
            }
        }

        /// <summary>World position of the point.</summary>
        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Vector3 localPosition
        {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }

        public Vector3 precedingControlPointLocalPosition
        {
            get { return m_precedingControlPointLocalPosition; }
            set
            {
                m_precedingControlPointLocalPosition = value;
                m_followingControlPointLocalPosition = Opposite(value, m_followingControlPointLocalPosition);
            }
        }

        public Vector3 followingControlPointLocalPosition
        {
            get { return m_followingControlPointLocalPosition; }
            set
            {
                m_followingControlPointLocalPosition = value;
                m_precedingControlPointLocalPosition = Opposite(value, m_precedingControlPointLocalPosition);
            }
        }

        /// <summary>World position of the control point before this point.</summary>
        public Vector3 precedingControlPointPosition
        {
            get { return transform.TransformPoint(m_precedingControlPointLocalPosition); }
            set { precedingControlPointLocalPosition = transform.InverseTransformPoint(value); }
        }

        /// <summary>World position of the control point after this point.</summary>
        public Vector3 followingControlPointPosition
        {
            get { return transform.TransformPoint(m_followingControlPointLocalPosition); }
            set { followingControlPointLocalPosition = transform.InverseTransformPoint(value); }
        }

        private Vector3 Opposite(Vector3 changed, Vector3 other)
        {
            switch (m_handleMode)
            {
                case HandleMode.Mirrored:
                    return -changed;
                case HandleMode.Aligned:
                {
                    float length = changed.magnitude;
                    if (length < 1e-6f)
                        return other;
                    return -changed * (other.magnitude / length);
                }
                default:
                    return other;
            }
        }
    }
}
