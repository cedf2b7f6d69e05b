// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Quantities
{
    /// <summary>Measured lengths: the polylines and the formula that adds their lengths.</summary>
    public class LengthResult
    {
        public LengthResult(Poly3List polygons)
        {
            Polygons = polygons;
            string formula = string.Empty;
            foreach (Poly3 polygon in polygons)
            {
                formula += (formula.Length == 0 ? string.Empty : " + ") + FormulaCreator.Format(polygon.Length);
            }
            Formula = formula;
        }

        public Poly3List Polygons { get; private set; }

        public string Formula { get; private set; }
    }
}
