// Replacement of the Boo runtime's RuntimeServices: the members that the converted UnityScript files call.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static float UnboxSingle(object value) => Convert.ToSingle(value);

		/// <summary>
		/// Handles only addition and subtraction, unlike Boo's runtime, which handles every
		/// operator.
		/// </summary>
		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			double a = Convert.ToDouble(lhs), b = Convert.ToDouble(rhs);
			if (operatorName == "op_Addition")
				return a + b;
			if (operatorName == "op_Subtraction")
				return a - b;
			throw new NotSupportedException(operatorName);
		}
	}
}
