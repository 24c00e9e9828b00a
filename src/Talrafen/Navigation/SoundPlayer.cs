using UnityEngine;

namespace Talrafen.Navigation
{
	/// <summary>
	/// Plays sound effects and the ambiance loop through audio sources kept across scenes.
	/// </summary>
	public static class SoundPlayer
	{
		private static GameObject _object;
		private static AudioSource _effectSource;
		private static AudioSource _ambianceSource;

		private static AudioClip _levelAmbiance;
		private static bool _levelAmbianceLoop;
		private static AudioClip _overrideAmbiance;

		/// <summary>
		/// Creates the sound object on first use, or again if it was destroyed.
		/// </summary>
		private static void EnsureObject()
		{
			if (_object)
				return;

			_object = new GameObject("SoundPlayer");
			Object.DontDestroyOnLoad(_object);
			_effectSource = _object.AddComponent<AudioSource>();
			_ambianceSource = _object.AddComponent<AudioSource>();

			_levelAmbiance = null;
			_levelAmbianceLoop = false;
			_overrideAmbiance = null;
		}

		/// <summary>
		/// Plays a sound effect once.
		/// </summary>
		/// <param name="clip">The clip to play; nothing is played for null.</param>
		public static void PlayOneShot(AudioClip clip)
		{
			if (clip == null)
				return;
			EnsureObject();
			_effectSource.PlayOneShot(clip);
		}

		/// <summary>
		/// Sets the ambiance sound of the level. An active override keeps playing until it is removed.
		/// </summary>
		/// <param name="clip">The ambiance clip.</param>
		/// <param name="loop">Whether the ambiance loops.</param>
		public static void SetAmbianceSound(AudioClip clip, bool loop)
		{
			EnsureObject();
			_levelAmbiance = clip;
			_levelAmbianceLoop = loop;
			if (_overrideAmbiance == null)
				PlayAmbiance(clip, loop);
		}

		/// <summary>
		/// Plays another ambiance sound instead of the level's.
		/// </summary>
		/// <param name="clip">The overriding clip; null returns to the level's ambiance.</param>
		public static void OverrideAmbianceSound(AudioClip clip)
		{
			EnsureObject();
			_overrideAmbiance = clip;
			if (clip != null)
				PlayAmbiance(clip, true);
			else
				PlayAmbiance(_levelAmbiance, _levelAmbianceLoop);
		}

		public static void MuteMusic()
		{
			EnsureObject();
			_ambianceSource.mute = true;
		}

		public static void UnmuteMusic()
		{
			EnsureObject();
			_ambianceSource.mute = false;
		}

		private static void PlayAmbiance(AudioClip clip, bool loop)
		{
			if (_ambianceSource.clip == clip && _ambianceSource.loop == loop && _ambianceSource.isPlaying)
				return;

			_ambianceSource.Stop();
			_ambianceSource.clip = clip;
			_ambianceSource.loop = loop;
			if (clip != null)
				_ambianceSource.Play();
		}
	}
}
