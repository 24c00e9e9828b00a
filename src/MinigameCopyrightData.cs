using System;
using UnityEngine;

[CreateAssetMenu(fileName = "MinigameCopyrightData",
    menuName = "WWW/Minigames/Copyright/CopyrightData", order = 0)]
public class MinigameCopyrightData : ScriptableObject
{
    public Case[] cases;

    [Serializable]
    public class Case
    {
        public Sprite photo;
        
        [Tooltip("Case Title - has to be localization key!")]
        [SerializeField] private string title;

        /// <summary>
        /// Each read builds an I2 LocalizedString from the stored key and converts it to the
        /// translated text.
        /// </summary>
        public String Title => new I2.Loc.LocalizedString(title);

        [Tooltip("Case Description - has to be localization key!")]
        [SerializeField] private string description = "";

        public String Description => new I2.Loc.LocalizedString(description);

        [Tooltip("Case Answer - has to be localization key!")]
        [SerializeField] private string answer = "";

        public String Answer => new I2.Loc.LocalizedString(answer);

        public bool isUploadAllowed;
    }

    [Tooltip("Wrong Answer - has to be localization key!")]
    [SerializeField] private string wrongAnswerReaction = "";

    public String WrongAnswerReaction => new I2.Loc.LocalizedString(wrongAnswerReaction);
}
