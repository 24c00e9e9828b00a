/*
 * Asks for confirmation before returning to the menu scene: Do opens a Yes/No prompt, Yes loads
 * the menu scene directly, and No clears the flag so the button works again.
 */
using I2.Loc;
using UnityEngine;
using Talrafen.SceneManagement;

namespace Talrafen.UI
{
	public class ExitGameButton : MonoBehaviour
	{
		[SerializeField] private UIPrompt promptPrefab = null;

		private bool inProgress = false;
		
		private void Awake()
		{
		}
		
		public void Do()
		{
			// Blocks a second prompt while one is open.
			if ( inProgress )
			{
				return;
			}

			inProgress = true;

			UIPrompt prompt = Instantiate( promptPrefab );

			prompt.Setup( ScriptLocalization.General_ChapterSelection_Exit.Text, ScriptLocalization.General.Yes, ScriptLocalization.General.No, OnPromptOK, OnPromptNo );
		}
		
		private void OnPromptNo()
		{
			inProgress = false;
		}
		
		private void OnPromptOK()
		{
            SceneManagement.SceneManagement.LoadSceneDirect( SceneNames.Menu );
        }
	}
}
