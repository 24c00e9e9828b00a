using System.Collections.Generic;
using UnityEngine;
using Talrafen.Input;

namespace Talrafen.Navigation
{
	/// <summary>
	/// The default class that keeps track and controls hotspots
	/// Is responsible for connecting the different hotspots and to control their states
	/// When the Talrafen app starts, it creates itself as the static Instance. Do not, instantiate multiple versions.
	/// </summary>
	public class DefaultHotspotManager : IHotspotManager
	{
		/// <summary>
		/// Create a hotspot manager.
		/// </summary>
		/// <returns>The created manager.</returns>
		public static IHotspotManager Create()
		{
			HotspotManager.Instance = new DefaultHotspotManager();
			return HotspotManager.Instance;
		}
		
		/// <summary>
		/// List of all registered hotspots.
		/// </summary>
		private readonly List<IHotspot> _hotspots = new List<IHotspot>();

		/// <summary>
		/// Reference to the current hotspot the player is located at.
		/// </summary>
		public IHotspot CurrentHotspot { get; private set; } = null;

		private readonly Stack<IHotspot> _history = new Stack<IHotspot>(3);

		/// <summary>
		/// Adds a hotspot to the manager to keep track of.
		/// </summary>
		/// <param name="hotspot">The hotspot to add.</param>
		public void AddHotspot(IHotspot hotspot)
		{
			_hotspots.Add(hotspot);
		}
		
		/// <summary>
		/// Remove a hotspot from the manager to keep track of.
		/// </summary>
		/// <param name="hotspot">The hotspot to remove.</param>
		public void RemoveHotspot(IHotspot hotspot)
		{
			_hotspots.Remove(hotspot);
		}

		/// <summary>
		/// Callback for when a hotspot is clicked to move or activate the hotspot.
		/// A hotspot can be clicked by any script by using the appropriate delegates:
		/// HotspotManager.Clicked(this);
		/// </summary>
		/// <param name="hotspot">The hotspot which was clicked.</param>
		public void Clicked(IHotspot hotspot)
		{
			if (hotspot.SkipMoveTo) {
				SetStateForAll(HotspotState.HIDDEN);
				hotspot.SetState(HotspotState.SELECTED);
				hotspot.Enter(false, CurrentHotspot);
				return;
			}
			MoveTo(hotspot);
			hotspot.SetState(HotspotState.SELECTED);
		}

		/// <summary>
		/// Start the movement towards a specific hotspot.
		/// Depending on the hotspot, the movement is carried out either along a path for a detour around obstacles
		/// or straight towards the target position.
		/// Once the player has reached its position the hotspot has been switched to the active state.
		/// </summary>
		/// <param name="hotspot">The target hotspot.</param>
		/// <param name="backwards">Allows to adapt rotation of the player. Set to true when coming from the previous hotspot.</param>
		public void MoveTo(IHotspot hotspot, bool backwards = false)
		{
			if (CurrentHotspot != null) {
				CurrentHotspot.Exit();
			}

			BezierSolution.BezierSpline path = null;
			bool inverted = false;
			if (CurrentHotspot != null) {
				for (int i = 0; i < CurrentHotspot.Neighbors.NeighborData.Count; i++) {
					if (CurrentHotspot.Neighbors.NeighborData[i].neighbor.Hotspot == hotspot) {
						path = CurrentHotspot.Neighbors.NeighborData[i].path;
						inverted = CurrentHotspot.Neighbors.NeighborData[i].inverted;
						break;
					}
				}
			}
			
			SetStateForAll(HotspotState.HIDDEN);
			Player.Movement.MoveAlong(
				hotspot.Position,
				path,
				inverted,
				rotationType: backwards ? RotationType.PathInverted : RotationType.Path,
				onFinish: () => Activate(hotspot, backwards));
		}

		/// <summary>
		/// Move to a  hotspot directly and make that hotspot active.
		/// </summary>
		/// <param name="hotspot">The hotspot to move to.</param>
		/// <param name="skipRotation">Skip the hotspot rotation.</param>
		public void TeleportTo(IHotspot hotspot, bool skipRotation)
		{
			SetStateForAll(HotspotState.HIDDEN);
			Player.Movement.TeleportTo(hotspot.Position, skipRotation ? Vector3.zero : hotspot.Rotation * Vector3.forward);
			Activate(hotspot, true);
		}

		/// <summary>
		/// Activates the specified hotspot if the player has arrived.
		/// </summary>
		/// <param name="hotspot">The hotspot to activate.</param>
		/// <param name="backwards">Indicates if the movement was directed backwards.</param>
		private void Activate(IHotspot hotspot, bool backwards)
		{
			var previousHotspot = CurrentHotspot;
			CurrentHotspot = hotspot;

			SetStateForAll(HotspotState.HIDDEN);
			hotspot.Enter(backwards, previousHotspot);
			hotspot.SetState(HotspotState.ACTIVE);

			foreach (var neighbor in hotspot.Neighbors.NeighborData) {
				neighbor.neighbor.Hotspot.SetState(HotspotState.IDLE);
			}
		}

		/// <summary>
		/// Updates all hotspots with a state.
		/// </summary>
		/// <param name="state">The state to set.</param>
		public void SetStateForAll(HotspotState state)
		{
			for (int i = 0; i < _hotspots.Count; i++) {
				_hotspots[i].SetState(state);
			}
		}

		/// <summary>
		/// Push the current hotspot to the back before switching scenes.
		/// </summary>
		/// <param name="hotspot">The Hotspot to save in the history.</param>
		public void PushHistory(IHotspot hotspot)
		{
			_history.Push(hotspot);
		}

		/// <summary>
		/// Pop the last used hotspot to select it as target hotspot after switching to another scene.
		/// </summary>
		/// <returns>The last saved Hotspot.</returns>
		public IHotspot PopHistory()
		{
			return _history.Pop();
		}
		
		/// <summary>
		/// Removes all hotspots from the stack. The first target hotspot after switching scenes will be the default hotspot in this case.
		/// </summary>
		public void ClearHistory()
		{
			_history.Clear();
		}

		/// <summary>
		/// Hide all hotspots.
		/// </summary>
		public void HideAll()
		{
			SetStateForAll(HotspotState.HIDDEN);
		}

		/// <summary>
		/// Show all neighbors but the neighbors are not clickable.
		/// </summary>
		public void ShowAll()
		{
			if (CurrentHotspot != null)
			{
				SetStateForAll(HotspotState.HIDDEN);
				CurrentHotspot.SetState(HotspotState.ACTIVE);
				foreach (var neighbor in CurrentHotspot.Neighbors.NeighborData) {
					neighbor.neighbor.Hotspot.SetState(HotspotState.IDLE);
				}
			}
		}
	}
}
