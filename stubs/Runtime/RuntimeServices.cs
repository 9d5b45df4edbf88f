// Replacement of the Boo runtime's RuntimeServices: the members that the converted UnityScript files call, done with reflection.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) => lhs + rhs;
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;

		public static object Coerce(object value, Type toType) => value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);

		public static float UnboxSingle(object value) => Convert.ToSingle(value);

		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			double a = Convert.ToDouble(lhs), b = Convert.ToDouble(rhs);
			if (operatorName == "op_Addition")
				return a + b;
			if (operatorName == "op_Subtraction")
				return a - b;
			throw new NotSupportedException(operatorName);
		}

		// a property or a field
		public static void SetProperty(object target, string name, object value)
		{
			PropertyInfo property = target.GetType().GetProperty(name);
			if (property != null)
				property.SetValue(target, value);
			else
				target.GetType().GetField(name).SetValue(target, value);
		}
	}
}
