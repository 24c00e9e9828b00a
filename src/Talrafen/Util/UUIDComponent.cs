using UnityEngine;

namespace Talrafen.Util
{
	/// <summary>
	/// Holds a unique ID for an object that has no other ID to be referenced by.
	/// </summary>
	public class UUIDComponent : MonoBehaviour
	{
		[SerializeField]
		private string _uuid;
		public string UUID => _uuid;
	}
}
