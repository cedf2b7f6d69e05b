// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyUtil
{
	/// <summary>
	/// Tests and changes bit flags.
	/// </summary>
	public static class FlagSet
	{
		public static bool AllFlagsSet(int value, int flags) { return (value & flags) == flags; }

		public static bool AllFlagsSet(Enum value, Enum flags) { return AllFlagsSet(Convert.ToInt32(value), Convert.ToInt32(flags)); }

		public static bool AnyFlagsSet(int value, int flags) { return (value & flags) != 0; }

		public static bool AnyFlagsSet(this Enum value, Enum flags) { return AnyFlagsSet(Convert.ToInt32(value), Convert.ToInt32(flags)); }

		public static bool AnyFlagsSet(int value, Enum flags) { return AnyFlagsSet(value, Convert.ToInt32(flags)); }

		public static void SetFlag(ref int value, int flag) { value |= flag; }


		public static void RemoveFlag(ref int value, int flag) { value &= ~flag; }
	}
}
