using UnityEngine;

namespace Talrafen.SceneManagement
{
	/// <summary>
	/// Names one scene of an episode, without the episode prefix.
	/// </summary>
	[CreateAssetMenu(menuName = "WWW/Scene Index")]
	public class SceneIndex : ScriptableObject
	{
		[SerializeField]
		private string _sceneName;

		/// <summary>
		/// Gets the name of the scene within its episode.
		/// </summary>
		/// <returns>The scene name without the episode prefix.</returns>
		public string ToSceneName()
		{
			return _sceneName;
		}
	}
}
