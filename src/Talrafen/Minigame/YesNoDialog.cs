/*
 * Shows a yes/no prompt with {hintName} filled in, reports the choice as true or false through
 * PressedButton, then hides itself.
 */
using System;
using I2.Loc;
using TMPro;
using UnityEngine;

namespace Talrafen.Minigame
{
	public class YesNoDialog : MonoBehaviour
	{
		[SerializeField] TMP_Text speechTextFieled;
		[Tooltip("speechText - has to be localization key!")]
		[SerializeField] string speechText;

		public Action<bool> PressedButton = (a) => {};

		public void ShowDialog(string hintName)
		{
			// Converting through LocalizedString turns the key into translated text before the
			// placeholder is replaced.
			string text = (LocalizedString)speechText;
			speechTextFieled.SetText(text.Replace("{hintName}", hintName));

			gameObject.SetActive(true);
		}

		public void PressedYes()
		{
			PressedButton(true);
			gameObject.SetActive(false);
		}

		public void PressedNo()
		{
			PressedButton(false);
			gameObject.SetActive(false);
		}
	}
}
