// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.Stair.StairMath
{
    /// <summary>A line of a stair (walking line or border) as a chain of straight elements, with the step points on it.</summary>
    public class StairCurve
    {
        private readonly List<CurveBaseEle> elements = new List<CurveBaseEle>();
        private readonly List<StairCurvePoint> stairs = new List<StairCurvePoint>();

        public List<CurveBaseEle> Elements
        {
            get { return elements; }
        }

        /// <summary>The step points on the line (one a step).</summary>
        public List<StairCurvePoint> Stairs
        {
            get { return stairs; }
        }

        public int CntSteps
        {
            get { return stairs.Count; }
        }

        /// <summary>The length of the line.</summary>
        public double Lenght
        {
            get
            {
                double length = 0;
                foreach (CurveBaseEle element in elements)
                    length += element.Length;
                return length;
            }
        }

        /// <summary>Makes the line a chain of straight elements through the points (in plan).</summary>
        public void SetPoints(IList<Vector3> points)
        {
            elements.Clear();
            CurveBaseEle previous = null;
            for (int i = 1; i < points.Count; i++)
            {
                CurveBaseEle element = new CurveBaseEle(new Vector2(points[i - 1]), new Vector2(points[i]));
                if (previous != null)
                    previous.NextChainLink = element;
                elements.Add(element);
                previous = element;
            }
        }

        /// <summary>Straight elements have no arcs, so there is no arc that could fail to be tangential.</summary>
        public bool AreAllArcElementsTangential()
        {
            return true;
        }

        /// <summary>The points of the line in plan.</summary>
        public Poly2 GetPointsXY()
        {
            Poly2 poly = new Poly2();
            if (elements.Count == 0)
                return poly;
            poly.Points.Add(new Vector2(elements[0].P1));
            foreach (CurveBaseEle element in elements)
                poly.Points.Add(new Vector2(element.P2));
            return poly;
        }
    }
}
