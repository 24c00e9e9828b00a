/*
 * Asks for confirmation before quitting: Do opens one prompt at a time, No allows a new prompt,
 * and Yes calls Application.Quit.
 */
using I2.Loc;
using UnityEngine;

namespace Talrafen.UI
{
	public class ExitApplicationButton : MonoBehaviour
	{
		[SerializeField] private UIPrompt promptPrefab = null;

		private bool inProgress = false;
		
		private void Awake()
		{
		}
		
		public void Do()
		{
			// Ignores repeat presses while a prompt is already open.
			if ( inProgress )
			{
				return;
			}

			inProgress = true;

            var prompt = Instantiate( promptPrefab );

			prompt.Setup( ScriptLocalization.General_Quit.Prompt, ScriptLocalization.General.Yes, ScriptLocalization.General.No, OnPromptOK, OnPromptNo );
		}
		
		private void OnPromptNo()
		{
			inProgress = false;
		}
		
		private void OnPromptOK()
		{
			Application.Quit();
		}
	}
}
