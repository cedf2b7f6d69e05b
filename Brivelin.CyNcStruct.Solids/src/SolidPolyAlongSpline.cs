/*
 * Builds a solid by sweeping a polygonal cross-section along a polyline of 3D points held on the
 * object. CreateSolid walks the points in order and asks ComputeCutPlane for a cut plane at each
 * point, relative to the last accepted section. It maps the cross-section into that plane and
 * drops sections that fold back over their predecessor. The remaining sections are then joined
 * into side faces and two caps. CreateSolid writes interior section matrices into the points' Tag,
 * so the point list is mutable state shared with Clone and ChangeLength, which shifts the points
 * along X and may move an end point onto a new end plane.
 */
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CySolid;
using Brivelin.CyUtil;
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyNcStruct.Solids
{
	[Serializable()]
	public class SolidPolyAlongSpline : SolidPolyCrossSection
	{
		/// <summary>
		/// Polyline points in the solid's local frame; ComputeCutPlane and ChangeLength index the
		/// first two and the last two points, and CreateSolid stores each interior point's section
		/// matrix in its Tag.
		/// </summary>
		internal Vector3List mSpline = new Vector3List();

		internal SolidPolyAlongSpline(NcBaseNode parent) : base(parent)
		{
		}

		internal SolidPolyAlongSpline(NcBaseNode parent, string name, string defLen, string defBeginLen, string defEndLen, NcParaCollection paraKoordsY, NcParaCollection paraKoordsZ, Vector3List spline) : base(parent, name, defLen, defBeginLen, defEndLen, paraKoordsY, paraKoordsZ)
		{
			mSpline = new Vector3List(spline);
		}

		// no-public-members
		protected SolidPolyAlongSpline(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Reads the points under the key "spline", the same key GetObjectData writes; the base
			// constructor has already restored the inherited state.
			mSpline = (Vector3List)info.GetValue("spline", typeof(Vector3List));
		} // no-public-members/

		// no-public-members
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("spline", mSpline);
		} // no-public-members/

		public override NcBaseObj Clone(object parentObj)
		{
			SolidPolyAlongSpline clone = new SolidPolyAlongSpline(parentObj as NcBaseNode);
			clone.Copy(this);
			clone.mPolyYKoords = mPolyYKoords.Clone();
			clone.mPolyZKoords = mPolyZKoords.Clone();
			// The clone gets its own points; CreateSolid writes section matrices into point tags.
			clone.mSpline = new Vector3List(mSpline.ConvertAll(point => new Vector3(point)));
			return clone;
		}

		/// <summary>
		/// Returns true if both object are equal with in the given tolerance.
		/// </summary>
		/// <param name="tolerance">  Linear accuracy in [m] used to check values for equality.</param>
		/// <returns>bool value.</returns>
		internal override bool IsEqual(NcBaseObj obj, double tolerance)
		{
			if (!base.IsEqual(obj, tolerance))
			{
				return false;
			}

			SolidPolyAlongSpline solidPolyAlongSpline = obj as SolidPolyAlongSpline;
			if (solidPolyAlongSpline == null)
			{
				return false;
			}

			if (mSpline.Count != solidPolyAlongSpline.mSpline.Count)
			{
				return false;
			}

			// Points are compared pairwise in list order, each by distance against the tolerance,
			// so the same path listed in reverse counts as different.
			for (int i = 0; i < mSpline.Count; i++)
			{
				if (mSpline[i].GetDistanceTo(solidPolyAlongSpline.mSpline[i]) > tolerance)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Packs the three axis vectors and the origin into a Matrix34 in the order X, Y, Z,
		/// origin.
		/// </summary>
		private Matrix34 MatrixFromAxes(Vector3 pt, Vector3 X, Vector3 Y, Vector3 Z)
		{
			return new Matrix34(X.x, X.y, X.z, Y.x, Y.y, Y.z, Z.x, Z.y, Z.z, pt.x, pt.y, pt.z);
		}

		/// <summary>
		/// Returns the cut plane at spline point index, continuing from spline point prevIndex,
		/// which after dropped sections need not be index - 1. The first and last points get a
		/// plane normal to their end segment, with the normal pointing out of the path and the axes
		/// left null. An interior point gets a mitre plane holding the corner's bisector and the
		/// bend normal. Null means no usable plane, including any exception, which is logged.
		/// </summary>
		internal PlanePN ComputeCutPlane(int index, int prevIndex, out Vector3 outX, out Vector3 outY, out Vector3 outZ)
		{
			outZ = null;
			outX = outY = null;
			try
			{
				// A negative prevIndex yields the start plane at point 0, whatever index is.
				if (index == 0 || prevIndex < 0)
				{
					return new PlanePN(mSpline[0], Vector3.Normalize(mSpline[0] - mSpline[1]));
				}

				int lastIndex = mSpline.Count - 1;
				if (index >= lastIndex)
				{
					return new PlanePN(mSpline[lastIndex], Vector3.Normalize(mSpline[lastIndex] - mSpline[lastIndex - 1]));
				}

				double rayParam = 0;
				Vector3 point = new Vector3(mSpline[index]);
				if (point == null)
				{
					return null;
				}

				Vector3 dirIn = Vector3.Normalize(mSpline[index] - mSpline[prevIndex]);
				Vector3 dirOut = Vector3.Normalize(mSpline[index + 1] - mSpline[index]);
				Vector3 bendNormal = Vector3.Normalize(Vector3.CrossProduct(dirIn, dirOut));
				// A bend normal shorter than 1e-8 is taken as a straight run: the plane is square
				// to the incoming direction and the axes stay null, so CreateSolid falls back to a
				// frame aimed at the next point.
				if (bendNormal.Length < 1e-8)
				{
					return new PlanePN(point, dirIn);
				}

				// Each offset is a unit vector in the bend plane, perpendicular to its segment;
				// rays shifted by them run parallel to both segments at distance 1, so they meet
				// on the line bisecting the corner.
				Vector3 offsetIn = Vector3.Normalize(Vector3.CrossProduct(dirIn, bendNormal));
				Vector3 offsetOut = Vector3.Normalize(Vector3.CrossProduct(dirOut, bendNormal));
				RayXYZ rayIn = new RayXYZ(false, mSpline[prevIndex] + offsetIn, dirIn);
				RayXYZ rayOut = new RayXYZ(false, mSpline[index] + offsetOut, dirOut);
				Vector3 intersection = RayXYZ.InterSectionTwoRays(rayIn, rayOut, ref rayParam);
				if (intersection == null)
				{
					return null;
				}

				Vector3 bisector = intersection - point;
				double bisectorLength = bisector.Length;
				bisector /= bisectorLength;
				// For a bend from +X to +Y at the origin, offsetIn is (0,-1,0) and offsetOut is
				// (1,0,0). The rays meet at (1,-1,0), so the bisector is (0.707,-0.707,0) and the
				// plane normal is (0.707,0.707,0), halfway between both segment directions.
				Vector3 planeNormal = Vector3.CrossProduct(bendNormal, bisector);
				if (planeNormal.Length < 1e-8)
				{
					return null;
				}

				// These axes are the frame CreateSolid uses at interior points: X along the plane
				// normal and Z along the bend normal.
				outX = planeNormal;
				outY = bisector * -1;
				outZ = bendNormal;
				return new PlanePN(point, planeNormal);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
				return null;
			}
		}

		/// <summary>
		/// Same mitre construction as the interior case of ComputeCutPlane, but for three loose
		/// points and without axes. The plane passes through p2 and halves the corner between p1-p2
		/// and p2-p3. A straight run gives a plane square to p2 - p1, and failures return null.
		/// </summary>
		public static PlanePN ComputeCutPlaneHalf(Vector3 p1, Vector3 p2, Vector3 p3)
		{
			try
			{
				double rayParam = 0;
				Vector3 point = new Vector3(p2);
				if (point == null)
				{
					return null;
				}

				Vector3 dirIn = Vector3.Normalize(p2 - p1);
				Vector3 dirOut = Vector3.Normalize(p3 - p2);
				Vector3 bendNormal = Vector3.Normalize(Vector3.CrossProduct(dirIn, dirOut));
				if (bendNormal.Length < 1e-8)
				{
					return new PlanePN(point, dirIn);
				}

				Vector3 offsetIn = Vector3.Normalize(Vector3.CrossProduct(dirIn, bendNormal));
				Vector3 offsetOut = Vector3.Normalize(Vector3.CrossProduct(dirOut, bendNormal));
				RayXYZ rayIn = new RayXYZ(false, p1 + offsetIn, dirIn);
				RayXYZ rayOut = new RayXYZ(false, p2 + offsetOut, dirOut);
				Vector3 intersection = RayXYZ.InterSectionTwoRays(rayIn, rayOut, ref rayParam);
				if (intersection == null)
				{
					return null;
				}

				Vector3 bisector = intersection - point;
				double bisectorLength = bisector.Length;
				bisector /= bisectorLength;
				Vector3 planeNormal = Vector3.CrossProduct(bendNormal, bisector);
				if (planeNormal.Length < 1e-8)
				{
					return null;
				}

				return new PlanePN(point, planeNormal);
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Error);
				return null;
			}
		}

		/// <summary>
		///  Creates NcBaseSolid.
		/// </summary>
		/// <param name="globMatrix"> Solid transformation Matrix..</param>
		/// <returns>bool value indicates if NcBaseSolid was created successfully.</returns>
		public override bool CreateSolid(Matrix34 globMatrix)
		{
			try
			{
				// Parameters 1 and 2 shift the first and the last cut plane parallel to itself;
				// values at or below 1e-5 are ignored.
				double beginExtension = Parameter[1].mVal.dVal;
				double endExtension = Parameter[2].mVal.dVal;
				_ = Parameter[0].mVal.dVal;
				// The section is built at x = 0, so each section matrix places it straight into
				// its cut plane.
				Brivelin.CyMath.Geo3D.Poly3 crossPoly = CreatePolyYZ(0);
				Poly3List sections = new Poly3List();
				Vector3 axisX;
				Vector3 axisY;
				Vector3 axisZ;
				int lastIndex = mSpline.Count - 1;
				// prevIndex is the index of the last accepted entry in sections; sectionPoints holds
				// the spline point of each entry, the predecessor used for the mitre. After a
				// dropped section the two no longer match.
				int prevIndex = -1;
				int[] sectionPoints = new int[mSpline.Count];
				for (int index = 0; index <= lastIndex; index++)
				{
					// The predecessor passed in is the spline point of the last accepted section;
					// while none is accepted, -1 makes ComputeCutPlane return the start plane.
					PlanePN plane = ComputeCutPlane(index, prevIndex < 0 ? -1 : sectionPoints[prevIndex], out axisX, out axisY, out axisZ);
					if (plane != null)
					{
						if (index == 0 && beginExtension > 1e-5)
						{
							plane.InParallelDisplace(beginExtension);
						}

						if (index == lastIndex && endExtension > 1e-5)
						{
							plane.InParallelDisplace(endExtension);
						}

						Matrix34 sectionMatrix = null;
						// Only interior mitre planes return axes. The section is stretched in Y
						// and Z by the inverse of how the mitre frame's axes line up with the
						// outgoing segment's frame, so a component of 0.5 gives a scale of 2,
						// widening the section where the tilted plane cuts the sweep obliquely.
						if (axisX != null)
						{
							Matrix34 segmentInverse = Matrix34.FromTwoPointsInvers(mSpline[index], mSpline[index + 1]);
							Vector3 planePoint = plane.Point;
							Vector3 planeTarget = plane.Point + axisX;
							sectionMatrix = Matrix34.FromTwoPoints(planePoint, planeTarget);
							Matrix34 relativeMatrix = sectionMatrix * segmentInverse;
							Vector3 relativeY = relativeMatrix.MultNormalNotNormalize(new Vector3(0, 1, 0));
							Vector3 relativeZ = relativeMatrix.MultNormalNotNormalize(new Vector3(0, 0, 1));
							double scaleY = 1 / relativeY.y;
							double scaleZ = 1 / relativeZ.z;
							sectionMatrix = Matrix34.Scaling(1, scaleY, scaleZ) * sectionMatrix;
							mSpline[index].Tag = sectionMatrix;
						}
						else if (index >= lastIndex)
						{
							Vector3 lastDirection = plane.Point - mSpline[index - 1];
							Vector3 targetPoint = plane.Point + lastDirection;
							sectionMatrix = Matrix34.FromTwoPoints(plane.Point, targetPoint);
						}
						else
						{
							sectionMatrix = Matrix34.FromTwoPoints(plane.Point, mSpline[index + 1]);
						}

						Brivelin.CyMath.Geo3D.Poly3 section = new Brivelin.CyMath.Geo3D.Poly3();
						foreach (Vector3 crossPoint in crossPoly.Points)
						{
							section.Points.Add(sectionMatrix.MultPoint(crossPoint));
						}

						// A new section overlaps when any vertex lies less than 1e-6 ahead of the
						// matching vertex of the previous accepted section, measured along the
						// direction between their spline points; this happens when cut planes
						// cross inside a tight bend.
						bool overlaps = false;
						if (prevIndex > -1)
						{
							Brivelin.CyMath.Geo3D.Poly3 prevSection = sections[prevIndex];
							Vector3 direction = Vector3.Normalize(mSpline[index] - mSpline[sectionPoints[prevIndex]]);
							for (int pointIndex = 0; pointIndex < section.Points.Count && !overlaps; pointIndex++)
							{
								Vector3 delta = section.Points[pointIndex] - prevSection.Points[pointIndex];
								if (Vector3.DotProduct(direction, delta) < 1e-6)
								{
									overlaps = true;
								}
							}
						}

						if (!overlaps)
						{
							// The first vertex carries the section matrix so the face-building
							// loop can read each section's orientation.
							section.Points[0].Tag = sectionMatrix;
							sections.Add(section);
							prevIndex++;
							sectionPoints[prevIndex] = index;
						}
						else
						{
							// On overlap the previous accepted section is removed. Because index
							// is decremented before the loop increments it, the same spline point
							// is tried again against the section before the removed one.
							prevIndex--;
							index--;
							int lastSection = sections.Count - 1;
							if (lastSection >= 0)
							{
								sections.RemoveAt(lastSection);
							}
						}
					}
				}

				// At least two sections are needed to form one segment; otherwise no solid is
				// made.
				int segmentCount = sections.Count - 1;
				if (segmentCount < 1)
				{
					return false;
				}

				Brivelin.CySolid.Solid solid = new Brivelin.CySolid.Solid();
				Poly3List faces = new Poly3List();
				Vector3 unitZ = new Vector3(0, 0, 1);
				// firstZ is the direction the first section's matrix gives the local Z axis; each
				// end section's Z is compared with it below.
				Vector3 firstZ = (sections[0].Points[0].Tag as Matrix34).MultNormalNotNormalize(unitZ);
				for (int segment = 0; segment < segmentCount; segment++)
				{
					int nextSegment = segment + 1;
					Brivelin.CyMath.Geo3D.Poly3 startSection = sections[segment];
					Brivelin.CyMath.Geo3D.Poly3 endSection = sections[nextSegment];
					_ = startSection.Points[0].Tag;
					Matrix34 endMatrix = endSection.Points[0].Tag as Matrix34;
					Brivelin.CyMath.Geo3D.Line3[] edges = new Line3[crossPoly.Points.Count];
					for (int edgeIndex = 0; edgeIndex < crossPoly.Points.Count; edgeIndex++)
					{
						edges[edgeIndex] = new Line3(startSection[edgeIndex], endSection[edgeIndex]);
					}

					Vector3 endZ = endMatrix.MultNormalNotNormalize(unitZ);
					// When an end section's Z is not parallel to firstZ, each side is split into
					// two triangles sharing the diagonal from edge.p1 to otherEdge.p2; otherwise
					// one quad per side is used.
					bool twisted = Vector3.CrossProduct(firstZ, endZ).LengthSquared > 1e-6;
					for (int edgeIndex = 0; edgeIndex < crossPoly.Points.Count; edgeIndex++)
					{
						int nextEdge = edgeIndex + 1;
						if (nextEdge >= crossPoly.Points.Count)
						{
							nextEdge = 0;
						}

						Brivelin.CyMath.Geo3D.Line3 edge = edges[edgeIndex];
						Brivelin.CyMath.Geo3D.Line3 otherEdge = edges[nextEdge];
						if (twisted)
						{
							Brivelin.CyMath.Geo3D.Poly3 triangle = new Brivelin.CyMath.Geo3D.Poly3();
							triangle.Points.Add(edge.p1);
							triangle.Points.Add(otherEdge.p1);
							triangle.Points.Add(otherEdge.p2);
							faces.Add(triangle);
							triangle = new Brivelin.CyMath.Geo3D.Poly3();
							triangle.Points.Add(otherEdge.p2);
							triangle.Points.Add(edge.p2);
							triangle.Points.Add(edge.p1);
							faces.Add(triangle);
						}
						else
						{
							Brivelin.CyMath.Geo3D.Poly3 quad = new Brivelin.CyMath.Geo3D.Poly3();
							quad.Points.Add(edge.p1);
							quad.Points.Add(otherEdge.p1);
							quad.Points.Add(otherEdge.p2);
							quad.Points.Add(edge.p2);
							faces.Add(quad);
						}
					}

					// The start cap lists the first section's vertices in reverse and the end cap
					// in forward order, so the two caps are wound opposite ways.
					if (segment == 0)
					{
						Brivelin.CyMath.Geo3D.Poly3 startCap = new Brivelin.CyMath.Geo3D.Poly3();
						for (int capIndex = crossPoly.Points.Count - 1; capIndex >= 0; capIndex--)
						{
							startCap.Points.Add(edges[capIndex].p1);
						}

						faces.Add(startCap);
					}

					if (nextSegment >= segmentCount)
					{
						Brivelin.CyMath.Geo3D.Poly3 endCap = new Brivelin.CyMath.Geo3D.Poly3();
						for (int capIndex = 0; capIndex < crossPoly.Points.Count; capIndex++)
						{
							endCap.Points.Add(edges[capIndex].p2);
						}

						faces.Add(endCap);
					}
				}

				// Faces are built in local coordinates and moved by globMatrix only after
				// construction; any exception makes the method return false.
				solid.Construct(faces, MaterialID);
				solid.Transform(new Brivelin.CyMath.Matrix4(globMatrix));
				mSolid = new SolidObj(globMatrix, this, solid, null);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Shifts every point by -len/2 in X, then moves the first point (end false) or the last
		/// point (end true) onto a plane square to X at half of LX minus or plus len. With LX = 10,
		/// len = 2 and end true, a point at 5 becomes 4 and the end plane lies at x = 6. The point
		/// objects are kept and only their values change; the result is always true.
		/// </summary>
		internal override bool ChangeLength(bool end, double len)
		{
			double halfLen = 0.5 * len;
			foreach (Vector3 splinePoint in mSpline)
			{
				splinePoint.x -= halfLen;
			}

			if (!end)
			{
				double newLen = GetParaDouble(0) - len;
				PlanePN beginPlane = new PlanePN(new Vector3(-0.5 * newLen, 0, 0), new Vector3(-1, 0, 0));
				Vector3 intersection = null;
				// The plane is intersected with the line through the first segment, so the first
				// point moves along that segment's direction.
				Line3 firstSegment = new Line3(mSpline[0], mSpline[1]);
				if (Vector3.IntersectionLinePlane(firstSegment.p1, firstSegment.p2, beginPlane.Point, beginPlane.Normal, ref intersection))
				{
					// The first point moves only while it stays more than 0.01 before the second
					// point.
					double limitX = firstSegment.p2.x - 1e-2;
					if (intersection.x < limitX)
					{
						mSpline[0].CopyValuesFrom(intersection);
					}
				}
			}
			else
			{
				double newLen = GetParaDouble(0) + len;
				PlanePN endPlane = new PlanePN(new Vector3(0.5 * newLen, 0, 0), new Vector3(1, 0, 0));
				Vector3 intersection = null;
				int lastIndex = mSpline.Count - 1;
				Line3 lastSegment = new Line3(mSpline[lastIndex - 1], mSpline[lastIndex]);
				if (Vector3.IntersectionLinePlane(lastSegment.p1, lastSegment.p2, endPlane.Point, endPlane.Normal, ref intersection))
				{
					// The same 0.01 margin keeps the last point beyond the point before it.
					double limitX = lastSegment.p1.x + 1e-2;
					if (intersection.x > limitX)
					{
						mSpline[lastIndex].CopyValuesFrom(intersection);
					}
				}
			}

			return true;
		}
	}
}
