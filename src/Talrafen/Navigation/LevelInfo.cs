using I2.Loc;
using UnityEngine;

namespace Talrafen.Navigation
{
	/// <summary>
	/// Contains level specific information.
	/// </summary>
	public class LevelInfo : MonoBehaviour
	{
		[SerializeField]
		private LocalizedString _sceneName = new LocalizedString();
		public string SceneName => _sceneName.ToString();
		[SerializeField]
		private AudioClip ambianceSound;
		public AudioClip AmbianceSound => ambianceSound;

		private void Start()
		{
			// Call Ambiance from level
			SoundPlayer.SetAmbianceSound(ambianceSound, true);
		}
	}
}
