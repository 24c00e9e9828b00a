/*
 * Shows the comment container whenever this result object is enabled.
 */
using TMPro;
using UnityEngine;

namespace Talrafen.Minigame
{
	public class ReverseImageSearchResult : MonoBehaviour
	{
		[SerializeField]
		private string _webbyComment;
		[SerializeField]
		private GameObject _webbyContainer;
		[SerializeField]
		private TextMeshProUGUI _webbyLabel;

		void OnEnable()
		{
			_webbyContainer.SetActive(true);
		}
	}
}
