/*
 * Keeps a reference to a button's text label and lets callers replace the label through SetText.
 */
using TMPro;
using UnityEngine;

namespace Talrafen.UI
{
	public class MinigameUIVariantButton : MonoBehaviour
    {
        [SerializeField] private TMP_Text buttonText;
        
        public void SetText( string text )
        {
            buttonText.SetText( text );
        }
	}
}
