// Stand-in for the UnityScript.Lang runtime that UnityScript's converted code calls:
// its Array (a growable list), parseFloat/parseInt and the length of an array.
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : ArrayList { }

	public static class UnityBuiltins
	{
		public static float parseFloat(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
		public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }
	}

	public static class Extensions
	{
		public static int get_length(System.Array array) { return array.Length; }
	}
}
