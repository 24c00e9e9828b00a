using UnityEngine;
using Talrafen.Input;
using Talrafen.Util;

namespace Talrafen.Navigation
{
	/// <summary>
	/// Implements the functionality of a single Hotspot for story navigation.
	/// </summary>
	[RequireComponent(typeof(HotspotNeighbors))]
	public class Hotspot : MonoBehaviour, IHotspot
	{
		[SerializeField]
		private ParticleSystem _groundParticles;
		[SerializeField]
		private GameObject[] _visuals;
		[SerializeField]
		private Transform[] _proxyLocations;
		[SerializeField]
		private HotspotClickPoint _clickPointPrefab;
		[SerializeField]
		private HotspotClickPoint _proxyPrefab;
		[SerializeField]
		private HotspotClickPoint _clickPoint;
		[SerializeField]
		private string _label;
		
		[SerializeField]
		private HotspotID _id;
		public HotspotID Id => _id;
		public string SaveID => _id ? _id.ID : GetComponent<UUIDComponent>()?.UUID;

		private HotspotClickPoint[] _proxies;
		private HotspotState _state;
		private HotspotHandler _handler;
		
		public Vector3 Position => transform.position;
		public Quaternion Rotation => transform.rotation;
		public HotspotNeighbors Neighbors { get; private set; }

		public string Label => new I2.Loc.LocalizedString(_label);
		public void SetLabel(string label) => _label = label;

		// Delegates to HotspotHandler
		public bool SkipMoveTo => _handler?.SkipMoveTo ?? false;
		public bool IsSaveLocation => _handler?.IsSaveLocation ?? false;

		#region MonoBehaviour Methods

		private void Awake()
		{
			InitClickPoints();
			
			HotspotManager.Register(this, _id, GetComponent<UUIDComponent>()?.UUID);
			SetState(HotspotState.HIDDEN);
			Neighbors = GetComponent<HotspotNeighbors>();
		}

		private void OnDestroy()
		{
			HotspotManager.Deregister(this, _id, GetComponent<UUIDComponent>()?.UUID);
		}

		#endregion

		/// <summary>
		/// Initialize the clickable areas around the hotspots for finding the hotspots more easily.
		/// </summary>
		private void InitClickPoints()
		{
			_proxies = new HotspotClickPoint[_proxyLocations.Length + 1];
			int i = 0;
			for (; i < _proxyLocations.Length; i++) {
				_proxies[i] = Instantiate(_proxyPrefab, _proxyLocations[i]);
				_proxies[i].transform.localPosition = Vector3.zero;
				_proxies[i].transform.localRotation = Quaternion.identity;
				_proxies[i].Init(this);
			}
			if (_clickPoint == null) {
				_proxies[i] = _clickPoint = Instantiate(_clickPointPrefab, transform);
				_proxies[i].transform.localPosition = Vector3.zero;
				_proxies[i].transform.localRotation = Quaternion.identity;
			}
			else {
				_proxies[i] = _clickPoint;
			}
			_proxies[i].Init(this);
		}

		/// <summary>
		/// Event when the hotspot is clicked, calls custom handler (if any) and notifies the hotspot manager.
		/// </summary>
		public void OnClick()
		{
			if (_state != HotspotState.IDLE)
				return;
			if (_handler != null && !_handler.OnClick())
				return;
			
			HotspotManager.Clicked(this);
		}

		/// <summary>
		/// Updates the hotspot clicking area as well as visibility in a certain state.
		/// </summary>
		/// <param name="state">State of the hotspot.</param>
		public void SetState(HotspotState state)
		{
			if (_state == HotspotState.DESTROY) {
				return;
			}
			for (var i = 0; i < _proxies.Length; i++)
				_proxies[i].SetState(HotspotState.HIDDEN);
			switch (state) {
				case HotspotState.HIDDEN:
					HideVisuals();
					break;
				case HotspotState.IDLE:
					ShowVisuals();
					GetClosestClickPoint().SetState(state);
					break;
				case HotspotState.SELECTED:
					HideVisuals();
					Highlight(false);
					GetClosestClickPoint().SetState(state);
					break;
				case HotspotState.ACTIVE:
					HideVisuals();
					Highlight(false);
					break;
				case HotspotState.DESTROY:
					HideVisuals();
					Highlight(false);
					GetClosestClickPoint().SetState(HotspotState.SELECTED);
					break;
			}
			_state = state;
		}

		/// <summary>
		/// Enables visual effects for the selectable state.
		/// </summary>
		private void ShowVisuals()
		{
			_groundParticles.Play();
			foreach (var visual in _visuals)
			{
				visual.SetActive(true);
			}
		}

		/// <summary>
		/// Disables visual effects for the unselected state.
		/// </summary>
		private void HideVisuals()
		{
			_groundParticles.Stop();
			foreach (var visual in _visuals)
			{
				visual.SetActive(false);
			}
		}

		/// <summary>
		/// Event when the hotspot is entered, for animations, etc.
		/// </summary>
		/// <param name="isBackwards">Whether the movement into this hotspot was directed backwards.</param>
		/// <param name="previousHotspot">The hotspot the player entered from.</param>
		public void Enter(bool isBackwards, IHotspot previousHotspot)
		{
			_handler?.OnEnter(isBackwards, previousHotspot);
		}

		/// <summary>
		/// Event when the hotspot is left, for animations, etc.
		/// </summary>
		public void Exit()
		{
			_handler?.OnExit();
		}

		/// <summary>
		/// Gets the clickpoint closest to the current hotspot position.
		/// </summary>
		/// <returns>The closest clickpoint.</returns>
		private HotspotClickPoint GetClosestClickPoint()
		{
			var closestPoint = _proxies[_proxies.Length - 1];
			var closestDistance = Mathf.Infinity;
			var hotspot = HotspotManager.CurrentHotspot as Hotspot;
			if (hotspot != null) {
				for (var i = 0; i < _proxies.Length; i++) {
					var distance = Vector3.SqrMagnitude(hotspot.transform.position - _proxies[i].transform.position);
					if (distance < closestDistance) {
						closestPoint = _proxies[i];
						closestDistance = distance;
					}
				}
			}
			return closestPoint;
		}

		/// <summary>
		/// Sets the Hotspot user interaction handler.
		/// </summary>
		/// <param name="handler">The Hotspot user interaction handler.</param>
		public void SetHandler(HotspotHandler handler)
		{
			_handler = handler;
		}

		/// <summary>
		/// Highlights this Hotspot.
		/// </summary>
		/// <param name="value">Whether to highlight or dim the Hotspot.</param>
		public void Highlight(bool value)
		{
			_clickPoint.Highlight(value);
		}
	}
}
