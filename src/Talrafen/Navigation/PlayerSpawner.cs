using UnityEngine;

namespace Talrafen.Navigation
{
	public class PlayerSpawner : MonoBehaviour
	{
		private void Start()
		{
			var hotspot = GetInitialHotspot();
			if (hotspot == null)
			{
				Debug.LogError("Initial hotspot could not be found.");
				return;
			}
			
			HotspotManager.TeleportTo(hotspot, false);
			Destroy(this);
		}

		private IHotspot GetInitialHotspot()
		{
			// Read hotspot id from local data (e.g. Settings page)
			var entryHotspotID = EntryHotspot.GetAndClearID();
			if (entryHotspotID != null)
			{
				Debug.Log("Entry hotspot read from local data. " + entryHotspotID);
				var hotspot = HotspotManager.GetHotspot(entryHotspotID);
				if (hotspot != null)
					return hotspot;
			}

			// If no target hotspot is found, we default to the default hotspot.
			var defaultHotspot = FindObjectOfType<DefaultHotspot>()?.GetAndDestroy();
			if (defaultHotspot != null)
			{
				Debug.Log("Defaulting to DefaultHotspot!");
				return defaultHotspot;
			}

			return null;
		}
	}
}
