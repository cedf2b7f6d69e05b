// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath
{
	/// <summary>Constants of the geometry.</summary>
	public static class HelpConstants
	{
		public const double PI_HALF = Math.PI / 2.0;
	}
}
