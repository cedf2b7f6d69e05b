using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CySolid;
using Xunit;

namespace Brivelin.Core.Tests
{
	/// <summary>
	/// Part 017: the NC solids build the solid their parameters describe.
	/// </summary>
	public class NcSolidTests
	{
		private static Solid Built(NcBaseSolid ncSolid, Matrix34 placement)
		{
			Assert.True(ncSolid.CreateSolid(placement));
			return ncSolid.SolidObject.Solid;
		}

		private static void AssertBounds(Solid solid, Vector3 expectedMin, Vector3 expectedMax)
		{
			Vector3 min = new Vector3(), max = new Vector3();
			solid.GetBounds(min, max);
			Assert.True(min.NearEqual(expectedMin, 1e-6) && max.NearEqual(expectedMax, 1e-6), min + " - " + max);
		}

		private static SolidPolyAlongSpline Spline(params double[] xy)
		{
			Vector3List spline = new Vector3List();
			for (int i = 0; i < xy.Length; i += 2)
			{
				spline.Add(new Vector3(xy[i], xy[i + 1], 0));
			}
			SolidPolyAlongSpline solid = new SolidPolyAlongSpline(null, "Girder", "10", "0", "0", new NcParaCollection(), new NcParaCollection(), spline);
			solid.SetCrossPolyKoords(new Rect2(-0.5, -0.5, 1, 1).CreatePolygon());
			return solid;
		}

		[Fact]
		public void TrapeziumCrossSectionAndSplineSolidsHaveTheirShape()
		{
			// Length 100, width 40, height 10, flat top: a box below the top at z = 0.
			Solid flat = Built(new SolidTrapezium(null, "T", "100", "40", "10", "0", "0"), new Matrix34());
			Assert.Equal(100.0 * 40 * 10, flat.Volume(), 4);
			AssertBounds(flat, new Vector3(-50, -20, -10), new Vector3(50, 20, 0));
			// Pitches of 45 degrees raise both sides by 20 and meet in a valley at the axis.
			Solid pitched = Built(new SolidTrapezium(null, "T", "100", "40", "10", "45", "45"), Matrix34.Translation(0, 0, 5));
			Assert.Equal((40 * 30 - 0.5 * 40 * 20) * 100.0, pitched.Volume(), 4);
			AssertBounds(pitched, new Vector3(-50, -20, -5), new Vector3(50, 20, 25));

			SolidPolyAlongSpline straight = Spline(0, 0, 10, 0);
			Solid bar = Built(straight, new Matrix34());
			Assert.Equal(10.0, bar.Volume(), 6);
			AssertBounds(bar, new Vector3(0, -0.5, -0.5), new Vector3(10, 0.5, 0.5));
			// A right-angled corner is mitred: the volume is the section times the centre line.
			SolidPolyAlongSpline corner = Spline(0, 0, 10, 0, 10, 10);
			Solid bent = Built(corner, new Matrix34());
			Assert.Equal(20.0, bent.Volume(), 6);
			Assert.True(bent.IntegrityTest);
		}

		[Fact]
		public void CrossSectionIsSweptOverItsLength()
		{
			// SolidPolyCrossSection.CreateSolid sweeps the section from -L/2 to L/2 (the length parameter "10").
			SolidPolyCrossSection section = new SolidPolyCrossSection(null, "Bar", "10", "0", "0", new NcParaCollection(), new NcParaCollection());
			section.SetCrossPolyKoords(Poly2.CreateShapeRectangular(2, 3));
			Solid solid = Built(section, Matrix34.Translation(5, 0, 0));
			Assert.Equal(60.0, solid.Volume(), 6);
			AssertBounds(solid, new Vector3(0, 0, 0), new Vector3(10, 2, 3));
			// Fewer than three points leave the section as it was.
			Poly2 line = new Poly2();
			line.AddPoint(0, 0);
			line.AddPoint(1, 1);
			section.SetCrossPolyKoords(line);
			Assert.Equal(60.0, Built(section, new Matrix34()).Volume(), 6);
		}

		[Fact]
		public void TrapeziumWithoutLengthBuildsNothing()
		{
			SolidTrapezium empty = new SolidTrapezium(null, "T", "0", "40", "10", "0", "0");
			Assert.False(empty.CreateSolid(new Matrix34()));
			Assert.Null(empty.SolidObject);
		}

		[Fact]
		public void LengtheningACloneOfASplineSolidLeavesTheOriginalAsItWas()
		{
			SolidPolyAlongSpline original = Spline(0, 0, 10, 0);
			SolidPolyAlongSpline clone = (SolidPolyAlongSpline)original.Clone(null);
			Assert.True(clone.ChangeLength(true, 2));
			AssertBounds(Built(original, new Matrix34()), new Vector3(0, -0.5, -0.5), new Vector3(10, 0.5, 0.5));
		}

		[Fact]
		public void ChangingTheBeginLengthMovesTheFirstPointOntoTheNewBeginPlane()
		{
			// Length 10 from x = -5 to 5. Moving the begin by 2 leaves 8 and by -2 gives 12, both
			// centred on x = 0.
			SolidPolyAlongSpline shortened = Spline(-5, 0, 5, 0);
			Assert.True(shortened.ChangeLength(false, 2));
			AssertBounds(Built(shortened, new Matrix34()), new Vector3(-4, -0.5, -0.5), new Vector3(4, 0.5, 0.5));
			SolidPolyAlongSpline lengthened = Spline(-5, 0, 5, 0);
			Assert.True(lengthened.ChangeLength(false, -2));
			AssertBounds(Built(lengthened, new Matrix34()), new Vector3(-6, -0.5, -0.5), new Vector3(6, 0.5, 0.5));
		}

		[Fact]
		public void MitreAfterADroppedSectionUsesTheLastKeptPoint()
		{
			// The short step back at (9.5, 0.2) makes the section at (10, 0) overlap and be dropped;
			// the solid then equals the one built without that point (up to the start cap, whose
			// plane still follows the first segment).
			double withPoint = Built(Spline(0, 0, 10, 0, 9.5, 0.2, 12, 6, 30, 6), new Matrix34()).Volume();
			double withoutPoint = Built(Spline(0, 0, 9.5, 0.2, 12, 6, 30, 6), new Matrix34()).Volume();
			Assert.InRange(Math.Abs(withPoint - withoutPoint), 0.0, 0.01);
		}
	}
}
