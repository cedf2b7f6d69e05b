// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath
{
	/// <summary>
	/// Math helpers: rounding, comparisons with tolerance, angles.
	/// </summary>
	public static class Util
	{
		public const double Epsilon = 1e-6;
		public const double PI = Math.PI;
		public const double HalfPI = Math.PI * 0.5;
		public const double TwoPI = Math.PI * 2.0;

		public enum AxisType { X, Y, Z, XY, PlaneXY, View, Noz }

		public enum PlaneType { XY, XZ, YZ, HC,
		zPlane0
}

		public enum PlaneSide { Front, Back, On, Out }

		public enum WindingRule { Default, Positive, Nonzero, CCW, Clockwise, CounterClockwise, RuleUnion,
			Negative = Clockwise,
			winding_CounterClockwise = Positive,

			NonZero = Nonzero
		}

		/// <summary>The value at the model's precision (six decimals: a float read from a file loses its noise, 2.5499999523 gives 2.55).</summary>
		public static double Round(double value) { return Math.Round(value, 6); }
		public static double Round(this double value, int digits) { return Math.Round(value, digits); }
		public static int RoundToInt(this double value) { return (int)Math.Round(value); }
		public static double Abs(this double value) { return Math.Abs(value); }
		public static int Abs(int value) { return Math.Abs(value); }
		public static double Min(double a, double b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static double Max(double a, double b) { return Math.Max(a, b); }

		public static float Min(float a, float b) { return Math.Min(a, b); }

		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static double Sqrt(double value) { return Math.Sqrt(value); }
		public static double Sin(double angle) { return Math.Sin(angle); }
		public static double Cos(double angle) { return Math.Cos(angle); }
		public static double Tan(double angle) { return Math.Tan(angle); }
		public static double ASin(double value) { return Math.Asin(Math.Max(-1.0, Math.Min(1.0, value))); }
		public static double ACos(double value) { return Math.Acos(Math.Max(-1.0, Math.Min(1.0, value))); }
		public static double Atan2(double y, double x) { return Math.Atan2(y, x); }

		public static bool NearZero(this double value) { return Math.Abs(value) < Epsilon; }
		public static bool NearZero(double value, double epsilon) { return Math.Abs(value) < epsilon; }
		public static bool NearEqual(this double a, double b) { return Math.Abs(a - b) < Epsilon; }
		public static bool NearEqual(this double a, double b, double epsilon) { return Math.Abs(a - b) < epsilon; }

		public static double DegreesToRadians(double degrees) { return degrees * Math.PI / 180.0; }
		public static double RadiansToDegrees(this double radians) { return radians * 180.0 / Math.PI; }

		/// <summary>
		/// Brings an angle into [0, 2 PI).
		/// </summary>
		/// <summary>Brings an angle into [min, max) (a range one turn wide).</summary>
		public static double NormalizeAngle(double angle, double min, double max)
		{
			double range = max - min;
			angle = (angle - min) % range;
			if (angle < 0.0)
			{
				angle += range;
			}
			return angle + min;
		}

		public static double NormalizeAngle(double angle)
		{
			angle %= TwoPI;
			if (angle < 0.0)
			{
				angle += TwoPI;
			}
			return angle;
		}
	}
}
