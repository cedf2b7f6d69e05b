// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Quantities
{
    /// <summary>A measured area: its contours, their total area and the formula that gives it.</summary>
    public class AreaResult
    {
        public AreaResult(Poly3ExList polygons)
        {
            Polygons = polygons;
            string formula = string.Empty;
            foreach (Poly3Ex polygon in polygons)
            {
                Area += polygon.Area;
                string part = FormulaCreator.CreateAreaFormula(polygon);
                formula += formula.Length == 0 ? part : " + " + (polygon.ContourCount > 1 ? "(" + part + ")" : part);
            }
            Formula = formula;
        }

        public double Area { get; private set; }

        public string Formula { get; private set; }

        public Poly3ExList Polygons { get; private set; }

        /// <summary>The area in pieces, one for each outer contour (cutting contours into rectangles needs the CAD engine).</summary>
        public DissectionResult DissectionResult
        {
            get { return new DissectionResult(Polygons); }
        }
    }

    /// <summary>The pieces of a dissected area, each tagged with its formula.</summary>
    public class DissectionResult
    {
        private readonly Poly3ExList polygons;

        public DissectionResult(Poly3ExList polygons)
        {
            this.polygons = polygons;
        }

        public Poly3List CreatePolygons()
        {
            Poly3List pieces = new Poly3List();
            foreach (Poly3Ex polygon in polygons)
            {
                Poly3 piece = new Poly3(polygon[0]);
                piece.Tag = new AreaResultEntityInfo(FormulaCreator.CreateAreaFormula(polygon[0]));
                pieces.Add(piece);
            }
            return pieces;
        }
    }
}
