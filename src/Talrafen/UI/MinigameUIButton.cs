using System;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Talrafen.Minigame;
using Talrafen.Navigation;
using Talrafen.Savegame;
using Talrafen.State;

namespace Talrafen.UI
{
    /// <summary>
    /// Main Logic for Minigame Menu Button.
    /// </summary>
    public class MinigameUIButton : MonoBehaviour
    {
        //Reference to the actutal Minigame this Button represents.
        [SerializeField] private MinigameCanvas minigame;

        public MinigameCanvas Minigame => minigame;

        [Tooltip("Short title - has to be localization key!")]
        [SerializeField] string shortTitle = "";

        [Tooltip("Episode Occurance - has to be localization key!")]
        [SerializeField] string episode = "";

        //local Minigame variants, only if they exist, null is no variants are needed
        [SerializeField] private MinigameCanvas[] variants;

        public MinigameCanvas[] Variants => variants;
        
        
        //the sprite to show, if the game is still locked, else the games default sprite
        [SerializeField] UnityEngine.Sprite lockedSprite = null;
        
        //title if locked, will takeover title and shortTitle if locked
        [Tooltip("Locked Minigame Title - has to be localization key!")]
        [SerializeField] string lockedString = "? ? ?";
        
        public string LockedString => new LocalizedString(lockedString);

        //Action, which will trigger get executed if this button is pressed
        public Action<MinigameUIButton> Clicked = (MinigameUIButton w) => { };

        [Header( "References" ), SerializeField] UnityEngine.UI.Button button;

        [SerializeField] UnityEngine.UI.Image image;

        [SerializeField] TMP_Text title;

        public string ShortTitle => new LocalizedString(shortTitle);

        public string Episode => new LocalizedString(episode);

        

        //can this Minigame be started?
        bool isUnlocked;


        public void ButtonClicked()
        {
            Clicked( this );
        }

        void Awake()
        {
            isUnlocked = SaveGame.HasUnlockedMinigame(minigame.MinigameID);
            
            if (!isUnlocked)
            {
                image.sprite = lockedSprite;
                title.SetText(LockedString);
            }
            else
            {
                title.SetText(ShortTitle);
            }
        }

        /// <summary>
        /// Check state of if allowed to open
        /// </summary>
        public bool IsMinigameUnlocked()
        {
            return isUnlocked;
        }
    }
}
