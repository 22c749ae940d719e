// Stand-in for the UnityScript (Boo) runtime helpers that the decompiled scripts call:
// string concatenation, equality and unboxing. Leaves out: late binding (Invoke, GetProperty).
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) { return lhs + (rhs == null ? "" : Convert.ToString(rhs, System.Globalization.CultureInfo.InvariantCulture)); }
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == null || rhs == null) return lhs == null && rhs == null;
			if (lhs is IConvertible && rhs is IConvertible && !(lhs is string) && !(rhs is string))
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}
		public static float UnboxSingle(object value) { return Convert.ToSingle(value); }
	}
}
