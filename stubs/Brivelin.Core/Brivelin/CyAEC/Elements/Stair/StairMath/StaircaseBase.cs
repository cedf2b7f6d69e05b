// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.Stair.StairMath
{
    /// <summary>
    /// The model of a stair: its walking line and border lines and the steps along them. The
    /// walking line follows the input polygon; borders, steps and the rise-to-run optimum need the
    /// stair engine, which the stand-in has not (no borders, no steps, no suggestion).
    /// </summary>
    public class StaircaseBase
    {
        public BaseStairProperties mProps;

        public StaircaseBase(BaseStairProperties properties)
        {
            mProps = properties;
            CurveWalkingLine = new StairCurve();
            CurveBorderLeft = new StairCurve();
            CurveBorderRight = new StairCurve();
        }

        public StairCurve CurveWalkingLine { get; private set; }

        public StairCurve CurveBorderLeft { get; private set; }

        public StairCurve CurveBorderRight { get; private set; }

        public bool CreateCurves(bool withWalkingLine, bool withBorders)
        {
            return CreateCurves(withWalkingLine, withBorders, true);
        }

        /// <summary>Builds the walking line from the input polygon; false with fewer than two points.</summary>
        public bool CreateCurves(bool withWalkingLine, bool withBorders, bool firstTry)
        {
            CurveWalkingLine = new StairCurve();
            if (mProps.InputPolygon == null || mProps.InputPolygon.Points.Count < 2)
                return false;
            CurveWalkingLine.SetPoints(mProps.InputPolygon.Points);
            return true;
        }

        /// <summary>Divides the walking line into steps; that needs the stair engine.</summary>
        public bool Compute()
        {
            return false;
        }

        /// <summary>The steps <see cref="Compute"/> made; that needs the stair engine, so there are none.</summary>
        public StairStepBaseCollection GetSteps(StairStepBase template)
        {
            return null;
        }

        /// <summary>Finds the number of steps, step height and going for a height and length; that needs the stair engine.</summary>
        public static bool ComputeOptimumRiseToRunRatio(double height, double length, ref int steps, ref double stepHeight, ref double going)
        {
            return false;
        }
    }
}
