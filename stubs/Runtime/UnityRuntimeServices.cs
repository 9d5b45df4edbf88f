// Replacement of the UnityScript runtime (UnityScript.Lang): the members that the converted files call, done with reflection.
using System;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// a property or a field
		public static object GetProperty(object target, string name)
		{
			Type type = target.GetType();
			return type.GetProperty(name) != null ? type.GetProperty(name).GetValue(target) : type.GetField(name).GetValue(target);
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value);
	}
}
