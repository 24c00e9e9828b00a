/*
 * Gives a hotspot its neighbour links, which live as HotspotNeighborData components on a child
 * named Neighbors that Awake finds or creates. NeighborData reads those components again on each
 * access, so the manager's lookups see current links. It returns an empty list before Awake has
 * set the container.
 */
using System.Collections.Generic;
using System.Linq;
using BezierSolution;
using UnityEngine;

namespace Talrafen.Navigation
{
	/// <summary>
	/// Contains the neighbors for a Hotspot to determine the possible paths.
	/// </summary>
	[ExecuteInEditMode]
	public class HotspotNeighbors : MonoBehaviour
	{
		[SerializeField]
		private List<HotspotNeighbors> _neighbors = new List<HotspotNeighbors>();
		[SerializeField]
		private List<BezierSpline> _paths = new List<BezierSpline>();
		[SerializeField]
		private List<bool> _inverted = new List<bool>();

		[SerializeField]
		private int _instanceID;

		private Transform _neighborDataContainer;
		public Vector3 Position => transform.position;
		/// <summary>
		/// Builds a new list on every call.
		/// </summary>
		public List<HotspotNeighborData> NeighborData => GetAllNeighborData().ToList();
		public Hotspot Hotspot { get; private set; }

		internal int ID => _instanceID;

		private void Awake()
		{
			CreateNeighborDataContainer();

			Hotspot = GetComponent<Hotspot>();
		}

		private void Start()
		{
		}

		private void CreateNeighborDataContainer()
		{
			_neighborDataContainer = transform.Find("Neighbors");
			if (_neighborDataContainer == null) {
				_neighborDataContainer = new GameObject("Neighbors").transform;
				_neighborDataContainer.SetParent(transform, false);
				// SetParent with false keeps the new object at the parent's origin, and
				// HideInHierarchy marks it as generated.
				_neighborDataContainer.gameObject.AddComponent<HideInHierarchy>();
			}
		}

		public HotspotNeighborData[] GetAllNeighborData()
		{
			if (_neighborDataContainer != null)
			{
				return _neighborDataContainer.GetComponents<HotspotNeighborData>();
			}

			return new HotspotNeighborData[]{};
		}
	}
}
