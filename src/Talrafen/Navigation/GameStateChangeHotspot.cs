using UnityEngine;
using Talrafen.GameState;

namespace Talrafen.Navigation
{
	/// <summary>
	/// Uses the game state machine to enable/disable a Hotspot when its conditions are met.
	/// </summary>
	[AddComponentMenu("WWW/GameState ChangeHotspot")]
	[DisallowMultipleComponent]
	public class GameStateChangeHotspot : GameStateChangeMathOperation
	{
		private Hotspot _hotspot;

		private void Awake()
		{
			base.Awake();
			_hotspot = GetComponent<Hotspot>();
		}

		protected override void Do(bool condition)
		{
			_hotspot.gameObject.SetActive(condition);
		}
	}
}
