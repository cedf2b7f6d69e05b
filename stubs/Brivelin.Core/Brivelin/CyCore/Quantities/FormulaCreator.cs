// Stand-in for the program's missing core framework.
using Brivelin.CySolid;

namespace Brivelin.CyCore.Quantities
{
    /// <summary>
    /// Writes the formulas of measured quantities: a rectangle as its two sides, any other contour as
    /// its area, holes subtracted; the settings say how volumes are dissected.
    /// </summary>
    public static class FormulaCreator
    {
        public static DissectionSettings DissectionSettings { get; } = new DissectionSettings();

        public static FormulaSettings Settings { get; } = new FormulaSettings();

        /// <summary>The formula of one contour's area, e.g. "4.00 * 5.00".</summary>
        public static string CreateAreaFormula(Brivelin.CyMath.Geo3D.Poly3 contour)
        {
            if (contour.IsRectangle)
            {
                return Format(contour.GetEdge(0).Length) + " * " + Format(contour.GetEdge(1).Length);
            }
            return Format(contour.Area);
        }

        /// <summary>The formula of an area with holes: the outer contour's formula minus those of the holes.</summary>
        public static string CreateAreaFormula(Brivelin.CyMath.Geo3D.Poly3Ex area)
        {
            string formula = string.Empty;
            for (int i = 0; i < area.ContourCount; i++)
            {
                formula += (i == 0 ? string.Empty : " - ") + CreateAreaFormula(area[i]);
            }
            return formula;
        }

        public static string Format(double value)
        {
            return value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Settings of the formulas.</summary>
    public class FormulaSettings
    {
        /// <summary>Volumes below this (cubic metres) are left out.</summary>
        public double VolumeThreshold { get; set; }
    }
}
