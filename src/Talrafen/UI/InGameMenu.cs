/*
 * Declares an empty component with no fields or behavior of its own.
 */
using UnityEngine;

namespace Talrafen.UI
{
	public class InGameMenu : MonoBehaviour
	{
	}
}
