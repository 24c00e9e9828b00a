using I2.Loc;

namespace Talrafen.Util
{
	public static class LocalizedStringExtensions
	{
		/// <summary>
		/// Gets the Resources path of the voice-over of a term for a character.
		/// </summary>
		/// <param name="text">The localized text.</param>
		/// <param name="characterName">The character who speaks the text.</param>
		/// <returns>The path of the voice-over clip.</returns>
		public static string GetAudioClipPath(this LocalizedString text, string characterName)
		{
			return $"VoiceOver/{characterName}/{text.mTerm}";
		}
	}
}
