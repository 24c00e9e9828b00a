// Stand-in for BezierSolution, written for this project from the game's calls.
// The spline's end points are the BezierPoint components of its child objects, in child order (read in Awake,
// by Refresh(), and again whenever the number of children changed). Each segment between two end points is a
// cubic Bézier curve through: point, its following control point, the next point's preceding control point,
// the next point. t in 0..1 covers the whole spline, each segment an equal share of t.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BezierSolution
{
    /// <summary>A path made of cubic Bézier segments.</summary>
    public class BezierSpline : MonoBehaviour
    {
        private readonly List<BezierPoint> _endPoints = new List<BezierPoint>();
        private int _childCountSeen = -1;

        /// <summary>Approximate length of the whole spline, summing 50 straight steps per segment.</summary>
        public float Length
        {
            get
            {
                EnsurePoints();
                if (_endPoints.Count < 2)
                    return 0f;
                int steps = 50 * (_endPoints.Count - 1);
                float length = 0f;
                Vector3 previous = GetPoint(0f);
                for (int i = 1; i <= steps; i++)
                {
                    Vector3 next = GetPoint((float)i / steps);
                    length += (next - previous).magnitude;
                    previous = next;
                }
                return length;
            }
        }

        private void Awake()
        {
            Refresh();
        }

        /// <summary>Reads the end points again from the children.</summary>
        public void Refresh()
        {
            _endPoints.Clear();
            int childCount = transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                BezierPoint point = transform.GetChild(i).GetComponent<BezierPoint>();
                if (point != null)
                    _endPoints.Add(point);
            }
            _childCountSeen = childCount;
        }

        private void EnsurePoints()
        {
            if (_childCountSeen != transform.childCount)
            {
                Refresh();
                return;
            }
            for (int i = 0; i < _endPoints.Count; i++)
            {
                if (_endPoints[i] == null)
                {
                    Refresh();
                    return;
                }
            }
        }

        // The control points of the segment holding t, and t within that segment.
        private void Segment(float normalizedT, out Vector3 p0, out Vector3 p1, out Vector3 p2, out Vector3 p3, out float localT)
        {
            int segment;
            Locate(normalizedT, out segment, out localT);
            BezierPoint start = _endPoints[segment];
            BezierPoint end = _endPoints[segment + 1];
            p0 = start.position;
            p1 = start.followingControlPointPosition;
            p2 = end.precedingControlPointPosition;
            p3 = end.position;
        }

        /// <summary>World position at t (0..1 over the whole spline).</summary>
        public Vector3 GetPoint(float normalizedT)
        {
            EnsurePoints();
            if (_endPoints.Count == 0)
                return transform.position;
            if (_endPoints.Count == 1)
                return _endPoints[0].position;
            Vector3 p0, p1, p2, p3;
            float localT;
            Segment(normalizedT, out p0, out p1, out p2, out p3, out localT);
            float u = 1f - localT;
            return p0 * (u * u * u) + p1 * (3f * u * u * localT) + p2 * (3f * u * localT * localT) +
                   p3 * (localT * localT * localT);
        }

        /// <summary>Derivative of the curve at t (the direction of travel; not normalized).</summary>
        public Vector3 GetTangent(float normalizedT)
        {
            EnsurePoints();
            if (_endPoints.Count < 2)
                return Vector3.zero;
            Vector3 p0, p1, p2, p3;
            float localT;
            Segment(normalizedT, out p0, out p1, out p2, out p3, out localT);
            float u = 1f - localT;
            return (p1 - p0) * (3f * u * u) + (p2 - p1) * (6f * u * localT) + (p3 - p2) * (3f * localT * localT);
        }

        private void Locate(float normalizedT, out int segment, out float localT)
        {
            int segments = _endPoints.Count - 1;
            if (normalizedT <= 0f)
            {
                segment = 0;
                localT = 0f;
                return;
            }
            if (normalizedT >= 1f)
            {
                segment = segments - 1;
                localT = 1f;
                return;
            }
            float scaled = normalizedT * segments;
            segment = Math.Min(segments - 1, (int)scaled);
            localT = scaled - segment;
        }
    }
}
