// Stand-in for the UnityScript.Lang runtime that UnityScript's converted code calls:
// its Array (a growable list) and parseFloat/parseInt.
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
}
