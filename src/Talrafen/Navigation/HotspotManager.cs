/*
 * Static front for the one IHotspotManager held in Instance. Hotspots register here by ID into a
 * shared dictionary and are also handed on to Instance, and navigation calls are passed on to
 * Instance. The navigation calls use ?. and do nothing while Instance is unset, but the history
 * and visibility calls and CurrentHotspot dereference it directly, so Instance must be set first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Talrafen.Navigation
{
	public static class HotspotManager
	{
		internal static IHotspotManager Instance;

		#region Manager Utilization

		internal static Dictionary<string, IHotspot> Dictionary = new Dictionary<string, IHotspot>();

		/// <summary>
		/// The key is the HotspotID asset's ID if there is one, otherwise the fallback. A duplicate
		/// key is logged and the first entry kept, yet the hotspot is still added to Instance.
		/// </summary>
		public static void Register(IHotspot hotspot, HotspotID id, string fallbackId)
		{
			if (id != null) {
				if (Dictionary.ContainsKey(id.ID)) {
					Debug.LogError($"Error: Duplicate ID added to HotspotManager: '{id.name}'");
				}
				else {
					Dictionary.Add(id.ID, hotspot);
				}
			} else if (fallbackId != null) {
				if (Dictionary.ContainsKey(fallbackId)) {
					Debug.LogError($"Error: Duplicate fallbackId added to HotspotManager: '{fallbackId}'");
				}
				else {
					Dictionary.Add(fallbackId, hotspot);
				}
			}

			Instance?.AddHotspot(hotspot);
		}

		public static void Deregister(IHotspot hotspot, HotspotID id, string fallbackId)
		{
			if(id !=null)
				Dictionary.Remove(id.ID);
			if (fallbackId != null)
				Dictionary.Remove(fallbackId);

			Instance?.RemoveHotspot(hotspot);
		}

		public static void Clicked(IHotspot hotspot)
		{
			Instance?.Clicked(hotspot);
		}

		public static void MoveTo(IHotspot hotspot, bool backwards = false)
		{
			Instance?.MoveTo(hotspot, backwards);
		}

		public static void TeleportTo(IHotspot hotspot, bool skipRotation = false)
		{
			Instance?.TeleportTo(hotspot, skipRotation);
		}

		public static IHotspot GetHotspot(string id)
		{
			if (!Dictionary.ContainsKey(id))
				return null;
			return Dictionary[id];
		}

		public static void PushHistory(IHotspot hotspot)
		{
			Instance.PushHistory(hotspot);
		}

		public static IHotspot PopHistory()
		{
			return Instance.PopHistory();
		}

		public static void ClearHistory()
		{
			Instance.ClearHistory();
		}

		public static void HideAll()
		{
			Instance.HideAll();
		}

		public static void ShowAll()
		{
			Instance.ShowAll();
		}

		#endregion
		
		public static IHotspot CurrentHotspot => Instance.CurrentHotspot;
	}
}
