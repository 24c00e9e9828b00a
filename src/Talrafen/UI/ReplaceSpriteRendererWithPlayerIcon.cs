/*
 * On Start, replaces the SpriteRenderer's sprite with one built from the current character's
 * portrait texture, covering the whole texture with a centered pivot.
 */
using UnityEngine;
using Talrafen.GameState;

namespace Talrafen.UI
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class ReplaceSpriteRendererWithPlayerIcon : MonoBehaviour
    {
        void Start()
        {
            var spriteRenderer = GetComponent<SpriteRenderer>();
            var texture2d = GameStateCharacter.Character.Portrait;
            spriteRenderer.sprite = Sprite.Create(
                texture2d,
                new Rect(0.0f, 0.0f, texture2d.width, texture2d.height),
                new Vector2(0.5f, 0.5f));
        }
    }
}
