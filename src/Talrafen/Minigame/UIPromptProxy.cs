/*
 * Lets scene events open a yes/no prompt. Show spawns a copy of the prompt prefab under the
 * container, passes it localized texts built from the stored keys, and routes the answer to the
 * Confirm or Decline event.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Talrafen.UI;

namespace Talrafen.Minigame
{
	public class UIPromptProxy : MonoBehaviour
	{
		[SerializeField]
		private Transform _promptContainer;

		[SerializeField]
		private UIPrompt _promptPrefab;

		[SerializeField]
		private string _question;

		[SerializeField]
		private string _yes;

		[SerializeField]
		private string _no;

		[Header("Results")]
		[SerializeField]
		private UnityEvent Confirm;

		[SerializeField]
		private UnityEvent Decline;

		/// <summary>
		/// Each read builds a new LocalizedString from the key and converts it to text, so the
		/// language active when Show runs is used.
		/// </summary>
		private string Question => new LocalizedString(_question);
		private string Yes => new LocalizedString(_yes);
		private string No => new LocalizedString(_no);

		private void Awake()
		{
			HidePrompt();
		}

		public void Show()
		{
			var prompt = Instantiate(_promptPrefab, _promptContainer);
			prompt.transform.localScale = Vector3.one;
			// Awake deactivates the prefab itself, so each copy starts inactive and has to be
			// switched on here.
			prompt.gameObject.SetActive(true);
			prompt.Setup(Question, Yes, No, OnYesCallback, OnNoCallback);
		}

		private void HidePrompt()
		{
			_promptPrefab.gameObject.SetActive(false);
		}

		private void OnYesCallback()
		{
			HidePrompt();
			Confirm?.Invoke();
		}

		private void OnNoCallback()
		{
			HidePrompt();
			Decline?.Invoke();
		}
	}
}
