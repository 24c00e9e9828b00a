namespace Talrafen.Util
{
	/// <summary>
	/// Comparisons of a value with a compare value.
	/// </summary>
	public enum MathOperations
	{
		EQUAL,
		NOT_EQUAL,
		LESS,
		LESS_OR_EQUAL,
		GREATER,
		GREATER_OR_EQUAL
	}

	public static class MathOperationsExtensions
	{
		/// <summary>
		/// Compares a value with a compare value.
		/// </summary>
		/// <param name="op">The comparison.</param>
		/// <param name="value">The value on the left side.</param>
		/// <param name="compareValue">The value on the right side.</param>
		/// <returns>Whether the comparison holds.</returns>
		public static bool Do(this MathOperations op, int value, int compareValue)
		{
			switch (op) {
				case MathOperations.EQUAL:
					return value == compareValue;
				case MathOperations.NOT_EQUAL:
					return value != compareValue;
				case MathOperations.LESS:
					return value < compareValue;
				case MathOperations.LESS_OR_EQUAL:
					return value <= compareValue;
				case MathOperations.GREATER:
					return value > compareValue;
				case MathOperations.GREATER_OR_EQUAL:
					return value >= compareValue;
				default:
					return false;
			}
		}
	}
}
