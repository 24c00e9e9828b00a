using UnityEngine;

namespace Talrafen.Navigation
{
	/// <summary>
	/// Contains an ID to reference a hotspot by.
	/// </summary>
	[CreateAssetMenu(menuName = "WWW/Hotspot ID")]
	public class HotspotID : ScriptableObject
	{
		[HideInInspector, SerializeField]
		private string id;
		public string ID => id;
	}
}
