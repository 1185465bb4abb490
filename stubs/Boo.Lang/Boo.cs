// Stand-in for the Boo.Lang runtime that UnityScript's converted code calls: Hash and RuntimeServices.
using System;
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Any number to an int, dropping what follows the point.
		public static int UnboxInt32(object value) { return (int)Convert.ToDouble(value); }
	}
}
