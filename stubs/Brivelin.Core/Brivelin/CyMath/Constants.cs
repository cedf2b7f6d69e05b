// Stand-in for the program's missing core framework.
namespace Brivelin.CyMath
{
	/// <summary>Angles used as constants (radians).</summary>
	public static class Constants
	{
		public const double c_HalfPI = System.Math.PI / 2.0;
		public const double c_TwoPI = System.Math.PI * 2.0;
	}
}
