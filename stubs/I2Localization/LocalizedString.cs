// Stand-in for I2 Localization (I2.Loc), written for this project from the game's calls.
using System;

namespace I2.Loc
{
    /// <summary>A term; used as a string it gives the term's translation (null for an unknown term).</summary>
    [Serializable]
    public struct LocalizedString
    {
        public string mTerm;

        public LocalizedString(LocalizedString str)
        {
            mTerm = str.mTerm;
        }

        public static implicit operator string(LocalizedString s)
        {
            return s.ToString();
        }

        public static implicit operator LocalizedString(string term)
        {
            return new LocalizedString { mTerm = term };
        }

        /// <summary>The translation of the term.</summary>
        public override string ToString()
        {
            return LocalizationManager.GetTranslation(mTerm);
        }
    }
}
