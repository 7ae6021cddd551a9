// Stand-in for Boo.Lang's RuntimeServices, which the scripts converted from UnityScript call.
// Boo.Lang is not served by NuGet; this plain version holds only ToBool.
namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		/// <summary>False for null, a bool's own value, else the type's implicit conversion to bool where it has one, else true.</summary>
		public static bool ToBool(object o) {
			if (o == null) return false;
			if (o is bool b) return b;
			for (System.Type t = o.GetType(); t != null; t = t.BaseType)
				foreach (System.Reflection.MethodInfo m in t.GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly))
					if (m.Name == "op_Implicit" && m.ReturnType == typeof(bool)) return (bool)m.Invoke(null, new[] { o });
			return true;
		}
	}
}
