// Stand-in for the UnityScript and Boo runtime helpers that src/ calls (no package serves them).
namespace UnityScript.Lang
{
	// A UnityScript array of a given length with no values set yet.
	public class Array
	{
		readonly int length;
		public Array(int length) => this.length = length;
		public System.Array ToBuiltin(System.Type type) => System.Array.CreateInstance(type, length);
	}

	public static class Extensions
	{
		public static int get_length(System.Array array) => array.Length;
	}

	public static class UnityBuiltins
	{
		public static int parseInt(int value) => value;
		public static float parseFloat(int value) => value;
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
	}
}
