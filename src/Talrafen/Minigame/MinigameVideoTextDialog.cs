/*
 * Shows a text panel and, on button press, runs the PressedButton callback and then hides the
 * panel.
 */
using System;
using TMPro;
using UnityEngine;

namespace Talrafen.Minigame 
{
	public class MinigameVideoTextDialog : MonoBehaviour
	{
		[SerializeField] TMP_Text textField;

		public Action PressedButton = () => {};

		public void ShowDialog(string text)
		{
			textField.SetText(text);
			gameObject.SetActive(true);
		}

		public void OnPressedButton()
		{
			PressedButton();
			gameObject.SetActive(false);
		}
	}
}
