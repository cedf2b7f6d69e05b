/*
 * Checks that the Solid wrapper builds its primitives (box, cylinder, sweep, poly box with holes)
 * with the expected volume, area and bounds, and that transforms, splitting, union and binary
 * serialisation keep them. Each test builds fresh Solid instances. AssertBounds reads the
 * axis-aligned box through GetBounds, which fills the two vectors passed in, and compares them
 * within 1e-6. A nested subclass exposes the protected handle field, so one test can check that
 * the handle a rebuild replaces is released.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Xunit;

namespace Brivelin.Core.Tests
{
	/// <summary>
	/// Part 026: the solid wrapper over the stand-in kernel.
	/// </summary>
	public class SolidTests
	{
		private static void AssertBounds(Solid solid, double x0, double y0, double z0, double x1, double y1, double z1)
		{
			Vector3 min = new Vector3(), max = new Vector3();
			solid.GetBounds(min, max);
			Assert.True(min.NearEqual(new Vector3(x0, y0, z0), 1e-6) && max.NearEqual(new Vector3(x1, y1, z1), 1e-6), min + " - " + max);
		}

		private static Poly3 Rectangle(double width, double height)
		{
			return Poly3.CreateShapeRectangular(width, height);
		}

		[Fact]
		public void PrimitivesHaveTheirGeometryAndTransformsMoveTheBounds()
		{
			Solid box = new Solid();
			box.Box(new Vector3(2, 3, 4));
			Assert.Equal(24.0, box.Volume(), 6);
			Assert.Equal(52.0, box.Area(), 6);
			AssertBounds(box, 0, 0, 0, 2, 3, 4);

			Solid cylinder = new Solid();
			cylinder.Cylinder(1.0, 2.0, 64, 0, 0, 0);
			// A 64-gon prism: area of the polygon times the height.
			Assert.Equal(64 * 0.5 * Math.Sin(2 * Math.PI / 64) * 2.0, cylinder.Volume(), 6);
			// The bounds reach exactly ±1 in x and y, so corners of the 64-gon lie on the axes.
			AssertBounds(cylinder, -1, -1, 0, 1, 1, 2);

			Solid sweep = new Solid();
			// The rectangle spans (0,0) to (1,2) at z = 0 and is moved down by 3: volume 1·2·3 =
			// 6, bounds from z = -3 to 0.
			sweep.Sweep(Rectangle(1, 2), new Vector3(0, 0, -3));
			Assert.Equal(6.0, sweep.Volume(), 6);
			AssertBounds(sweep, 0, 0, -3, 1, 2, 0);

			box.Translate(1, 1, 1);
			AssertBounds(box, 1, 1, 1, 3, 4, 5);
			// A quarter turn about z maps (x, y) to (-y, x): y in [1,4] becomes x in [-4,-1], x in
			// [1,3] becomes y in [1,3], and z is unchanged.
			box.Rotate(0, 0, Math.PI / 2);
			AssertBounds(box, -4, 1, 1, -1, 3, 5);
			// Scaling by 2 about the origin doubles every coordinate and multiplies the volume by
			// 2³ = 8.
			box.Scale(2);
			AssertBounds(box, -8, 2, 2, -2, 6, 10);
			Assert.Equal(24.0 * 8, box.Volume(), 6);

			Poly3ExList faces = box.FacesPolys();
			Assert.Equal(6, faces.Count);
			// The scaled box measures 4×6×8, so each face has four times its former area and the
			// sum is 4 · 52 = 208.
			Assert.Equal(2 * (2 * 3 + 2 * 4 + 3 * 4) * 4.0, faces.Sum(f => f.Area), 6);
		}

		[Fact]
		public void FacesPointOutwardAlsoWhenPickedByPlane()
		{
			Solid box = new Solid();
			box.Box(new Vector3(1, 1, 1));
			Vector3 center = new Vector3(0.5, 0.5, 0.5);
			foreach (Poly3Ex face in box.FacesPolys())
			{
				// The plane comes from the winding of the outer contour; a negative distance for
				// the centre means the normal points away from the box.
				Plane plane = face.Contours[0].GetPolygonPlane();
				Assert.True(plane.GetDistance(center) < 0, "face normal points inwards: " + plane.Normal);
			}
			// Converting the face twice reversed its winding before the mend.
			Poly3ExList top = box.GetFacesPolysPlaneSpecific(new Plane(Vector3.unitZ, new Vector3(0, 0, 1)));
			// Only the top face lies in z = 1, and its normal must still point up when it is
			// picked by plane.
			Assert.Single(top);
			Assert.True(top[0].Contours[0].GetPolygonPlane().Normal.NearEqual(Vector3.unitZ));
		}

		[Fact]
		public void SplitUnionAndSerialisationKeepTheVolume()
		{
			Solid box = new Solid();
			box.Box(new Vector3(2, 2, 2));
			Solid above = new Solid(), below = new Solid();
			// Cutting the 2×2×2 box at z = 0.5 leaves 2·2·1.5 = 6 above and 2·2·0.5 = 2 below, and
			// both parts must be closed bodies.
			box.Split(new Plane(Vector3.unitZ, new Vector3(0, 0, 0.5)), above, below, 0);
			Assert.Equal(6.0, above.Volume(), 6);
			Assert.Equal(2.0, below.Volume(), 6);
			Assert.True(above.IntegrityTest && below.IntegrityTest);
			// Split leaves the plane as it was given.
			AssertBounds(above, 0, 0, 0.5, 2, 2, 2);

			Solid far = new Solid();
			far.Box(new Vector3(1, 1, 1));
			far.Translate(5, 0, 0);
			// The boxes do not touch, because the small one spans x 5 to 6, so the union holds 8 +
			// 1 = 9.
			Solid union = Solid.Union(box, far);
			Assert.Equal(9.0, union.Volume(), 6);

			BinaryFormatter formatter = new BinaryFormatter();
			using (MemoryStream stream = new MemoryStream())
			{
				// The union goes through BinaryFormatter and back, and the copy must report the
				// same volume.
				formatter.Serialize(stream, union);
				stream.Position = 0;
				Solid copy = (Solid)formatter.Deserialize(stream);
				Assert.Equal(9.0, copy.Volume(), 6);
			}
		}

		/// <summary>
		/// Exposes the protected handle so the test can keep the value from before PolyBoxWithHoles
		/// replaces it.
		/// </summary>
		private class HandleSolid : Solid
		{
			public IntPtr Handle { get { return solid; } }
		}

		[Fact]
		public void PolyBoxWithHolesFreesTheHandleItReplaces()
		{
			HandleSolid slab = new HandleSolid();
			IntPtr old = slab.Handle;
			Poly2List contours = new Poly2List();
			contours.Add(Brivelin.CyMath.Geo2D.Poly2.CreateShapeRectangular(2, 3));
			// The 2×3 contour is extruded from z 0 to 1 into a new body; afterwards the adapter
			// throws when asked about the old handle.
			slab.PolyBoxWithHoles(contours, 0, 1);
			Assert.Equal(6.0, slab.Volume(), 6);
			Assert.Throws<Brivelin.CyUtil.BaseArgumentException>(() => Brivelin.CyOpenSolid.Adapter.IsEmpty(old));
		}

		[Fact]
		public void InvalidSweepInputIsRejectedOrLeavesTheSolidEmpty()
		{
			Solid solid = new Solid();
			// A null base is refused with an argument exception, while a two-point base is
			// accepted and leaves the solid empty; after Dispose, Volume throws.
			Assert.Throws<Brivelin.CyUtil.BaseArgumentNullException>(() => solid.Sweep((Poly3)null, new Vector3(0, 0, 1)));
			// A degenerate base gives no solid.
			Poly3 line = new Poly3();
			line.AddPoint(0, 0, 0);
			line.AddPoint(1, 0, 0);
			solid.Sweep(line, new Vector3(0, 0, 1));
			Assert.True(solid.IsEmpty);
			solid.Dispose();
			Assert.Throws<InvalidSolidException>(() => solid.Volume());
		}
	}
}
