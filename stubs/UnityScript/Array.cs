// Stand-in for UnityScript's dynamic Array and its parse helpers: a growable list of objects
// with the members the scripts call. Leaves out: Push, Pop, Sort, Join, conversion to builtin arrays.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();
		public Array() { }
		public Array(params object[] values) { items.AddRange(values); }
		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
		public void Add(params object[] values) { items.AddRange(values); }
		public void RemoveAt(int index) { items.RemoveAt(index); }
	}

	public static class UnityBuiltins
	{
		public static float parseFloat(string value) { float f; return float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : float.NaN; }
		public static int parseInt(string value) { int i; return int.TryParse(value, out i) ? i : 0; }
	}
}
