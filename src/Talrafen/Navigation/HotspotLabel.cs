using TMPro;
using UnityEngine;

namespace Talrafen.Navigation
{
	/// <summary>
	/// Controls the hotspot label.
	/// </summary>
	public class HotspotLabel : MonoBehaviour
	{
		[SerializeField]
		private GameObject _container;

		[SerializeField]
		private TextMeshProUGUI _label;

		/// <summary>
		/// Sets the hotspot label to a string.
		/// </summary>
		/// <param name="text">The new text of the label.</param>
		public void Set(string text)
		{
			if (string.IsNullOrEmpty(text)) {
				_container.SetActive(false);
				return;
			}

			_container.SetActive(true);
			_label.text = text;
		}
	}
}
