using System;
using UnityEngine;

namespace Talrafen.Util
{
	/// <summary>
	/// Names the elements of an array field after the values of an enum.
	/// </summary>
	public class EnumNamedArrayPropertyAttribute : PropertyAttribute
	{
		public readonly string[] names;

		public EnumNamedArrayPropertyAttribute(Type enumType)
		{
			names = Enum.GetNames(enumType);
		}
	}
}
