// Stand-in for BezierSolution, written for this project from the game's calls.
using UnityEngine;

namespace BezierSolution
{
    /// <summary>
    /// An end point of a spline (a child object of the BezierSpline) with its two control points, kept in
    /// the point's local space. The control points are mirrored: setting one puts the other opposite to it.
    /// </summary>
    public class BezierPoint : MonoBehaviour
    {
        [SerializeField]
        private Vector3 m_precedingControlPointLocalPosition = new Vector3(-1f, 0f, 0f);

        [SerializeField]
        private Vector3 m_followingControlPointLocalPosition = new Vector3(1f, 0f, 0f);

        /// <summary>World position of the point.</summary>
        public Vector3 position => transform.position;

        public Vector3 followingControlPointLocalPosition
        {
            get { return m_followingControlPointLocalPosition; }
            set
            {
                m_followingControlPointLocalPosition = value;
                m_precedingControlPointLocalPosition = -value;
            }
        }

        /// <summary>World position of the control point before this point.</summary>
        public Vector3 precedingControlPointPosition => transform.TransformPoint(m_precedingControlPointLocalPosition);

        /// <summary>World position of the control point after this point.</summary>
        public Vector3 followingControlPointPosition => transform.TransformPoint(m_followingControlPointLocalPosition);
    }
}
