// Replacement of the UnityScript runtime (UnityScript.Lang): the members that the converted files call, done with reflection.
using System.Reflection;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// a property or a field
		public static object GetProperty(object target, string name)
		{
			PropertyInfo property = target.GetType().GetProperty(name);
			return property != null ? property.GetValue(target) : target.GetType().GetField(name).GetValue(target);
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value);
	}
}
