// Stand-in for the program's missing core framework.
namespace Brivelin.CyMath
{
    /// <summary>Numeric constants.</summary>
    public static class Constant
    {
        public const double DoubleZero = 0.0;

        public const double Pi = System.Math.PI;
    }
}
