using UnityEngine;

namespace Talrafen.GameState
{
	/// <summary>
	/// Game state change set shader highlight.
	/// </summary>
	[AddComponentMenu("WWW/GameState SetShaderHighlight")]
    [DisallowMultipleComponent]
    [RequireComponent(typeof(Renderer))]
    public class GameStateChangeSetShaderHighlight : GameStateChangeMathOperation
    {
		/// <summary>
		/// The renderer.
		/// </summary>
		Renderer _renderer;

		/// <summary>
		/// Raises the awake event.
		/// </summary>
		void Awake()
		{
			base.Awake();
			_renderer = GetComponent<Renderer>();
		}

		/// <summary>
		/// Do the specified condition.
		/// </summary>
		/// <param name="condition">If set to <c>true</c> condition.</param>
		protected override void Do(bool condition)
        {
			Debug.Log(string.Format("Hello, my name is {0} and I was set to {1}", name, condition));
			_renderer.material.SetFloat("_Highlight", condition ? 1 : 0);
        }
    }
}
