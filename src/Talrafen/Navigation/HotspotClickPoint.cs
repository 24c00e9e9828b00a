using UnityEngine;
using UnityEngine.EventSystems;
using Talrafen.Input;
using Talrafen.WorldManagement;

namespace Talrafen.Navigation
{
	/// <summary>
	/// Provides a clickable area to move towards a specific Hotspot.
	/// </summary>
	public class HotspotClickPoint : WorldClickable
	{
		[SerializeField]
		private UiRepresentationSpawner _icon;
		[SerializeField]
		private UiRepresentationSpawner _label;
		[SerializeField]
		private UiRepresentationSpawner _border;
		[SerializeField]
		private GameObject _clickArea;
		[SerializeField]
		private ParticleSystem _clickParticles;
		
		public Vector3 Position => transform.position;

		private Hotspot _hotspot;
		private HotspotState _state;
		
		private void Awake()
		{
			SetState(HotspotState.HIDDEN);
		}

		public void Init(Hotspot hotspot)
		{
			_hotspot = hotspot;
			var labelObject = _label.GetObject();
			if (labelObject != null) {
				var label = labelObject.GetComponent<HotspotLabel>();
				if (label != null)
					label.Set(hotspot.Label);
			}
		}

		public void SetIcon(UiRepresentation uiRepresentation)
		{
			_icon.Init(uiRepresentation);
		}

		public override void OnClick(PointerEventData eventData)
		{
			if (_state != HotspotState.IDLE)
				return;

			_hotspot.OnClick();
		}

		/// <summary>
		/// Updates the hotspot clicking area as well as visibility in a certain state
		/// </summary>
		/// <param name="state">State of the hotspot.</param>
		public void SetState(HotspotState state)
		{
			switch (state) {
				case HotspotState.HIDDEN:
					HideUi();
					_clickArea.SetActive(false);
					PlayClick(false);
					break;
				case HotspotState.IDLE:
					ShowUi();
					_clickArea.SetActive(true);
					PlayClick(false);
					break;
				case HotspotState.SELECTED:
					// Wait for user interaction animation to finish ...
					ShowUi();
					_icon.Emphasis(HideUi);
					_clickArea.SetActive(false);
					PlayClick(true);
					break;
				case HotspotState.ACTIVE:
					HideUi();
					_clickArea.SetActive(false);
					PlayClick(false);
					break;
			}
			
			// "Constant" size independent of distance from player, keeps the ratio of size to distance from player equal.
			// In other words, the further away from the play the larger the click area and vice versa.
			// The angle between all boundary vectors and the view direction (angle between nearest point on clickarea and player view) is also constant and identical for all clickareas.
			var dist = Vector3.Distance(Player.Movement.GetPosition(), transform.position);
			_clickArea.transform.localScale = Vector3.one * 0.1f * dist;

			_state = state;
		}

		public void Highlight(bool value)
		{
			_icon.Highlight(value);
			if (value)
				_border.Show();
			else
				_border.Hide();
			_border.Highlight(value);
		}

		/// <summary>
		/// Show clickable area ui over a hotspot for a more or less inactive hotspot.
		/// </summary>
		private void ShowUi()
		{
			_icon.Show();
			_label.Show();
		}

		/// <summary>
		/// Hide clickable area ui over a hotspot for active inactive hotspots.
		/// </summary>
		private void HideUi()
		{
			_icon.Hide();
			_label.Hide();
			_border.Hide();
		}

		private void PlayClick(bool value)
		{
			if (_clickParticles) {
				if (value)
					_clickParticles.Play();
				else
					_clickParticles.Stop();
			}
		}

		private void DestroyHotspot()
		{
			_hotspot.gameObject.SetActive(false);
		}
	}
}
