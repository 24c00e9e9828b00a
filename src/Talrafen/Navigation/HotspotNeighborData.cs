/*
 * Holds one link to a neighbouring hotspot: its HotspotNeighbors, the spline to follow and whether
 * to run that spline backwards.
 */
using BezierSolution;
using UnityEngine;

namespace Talrafen.Navigation
{
	public class HotspotNeighborData : MonoBehaviour
	{
		[SerializeField]
		private int _id;
		
		/// <summary>
		/// Refreshes the stored _id from the neighbor whenever one is set.
		/// </summary>
		public int id {
			get {
				if (neighbor != null) {
					return _id = neighbor.ID;
				}
				return _id;
			}
		}
		public HotspotNeighbors neighbor;
		public BezierSpline path;
		public bool inverted;

		public void Setup(HotspotNeighbors neighbor, BezierSpline path, bool inverted)
		{
			this.neighbor = neighbor;
			this.path = path;
			this.inverted = inverted;
			this._id = neighbor.ID;
		}
	}
}
