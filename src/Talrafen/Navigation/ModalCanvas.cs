using System;
using UnityEngine;

namespace Talrafen.Navigation
{
	/// <summary>
	/// A blocking overlay; whoever shows it decides what closing it does.
	/// </summary>
	public class ModalCanvas : MonoBehaviour
	{
		private Action _closeCallback;

		/// <summary>
		/// Sets the action to call when the canvas is closed.
		/// </summary>
		/// <param name="callback">The close callback.</param>
		public void SetCloseCallback(Action callback)
		{
			_closeCallback = callback;
		}

		/// <summary>
		/// Closes the canvas by calling the close callback.
		/// </summary>
		public void Close()
		{
			_closeCallback?.Invoke();
		}
	}
}
