/*
 * Do loads the menu scene directly, with no confirmation prompt.
 */
using UnityEngine;
using Talrafen.SceneManagement;

namespace Talrafen.UI
{
	public class LoadMainMenu : MonoBehaviour
	{
		public void Do()
		{
			SceneManagement.SceneManagement.LoadSceneDirect( SceneNames.Menu );
		}
	}
}
