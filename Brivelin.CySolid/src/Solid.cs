using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

using Brivelin.CyUtil;
using Brivelin.CyUtil.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;
using Brivelin.CyOpenSolid;
using Brivelin.CySolid.Collections;

namespace Brivelin.CySolid
{
	/// <summary>
	/// Managed wrapper around an external solid object.
	/// </summary>
	[Serializable]
	public class Solid : IDisposable, ICloneable, ISerializable, IDeserializationCallback
	{
		#region Constants

		public const int DefaultNumberOfSegments = 32;

		private const double epsilon		= 0.001;
		private const double offset			= 0.01;
		private const double textureEpsilon	= 10.0;

		// Disposed flag
		private bool disposed;

		// The managed material info object related with this solid. The core does not know this class.
		private object materialInfo;

		// A user definable tag object.
		private object tag;

		// The solid texture matrix. If not T=I, the solid was transformed.
		private Matrix34 inverseTextureMatrix;
		#endregion

		#region Fields

		/// <summary>
		/// The SolidFlags enumeration defines possible values which control the behavior of an external solid object (see property IgnoreIntegrity)
		/// </summary>
		[Flags]
		public enum SolidFlags : int
		{
			None					= 0x0000,		// No flags set
			IgnoreIntegrity			= 0x0001		// Always return true if integrity is called (even if the solid is empty). To be used with caution!												
		}
		public enum PolyBoxAutoFaceOrientation : int
		{
			CenterOnly,
			CenterAndBottomPolyWinding,
			CenterAndTopPolyWinding
		}
		private enum SolidGeometryType : int
		{	//There are some simple solid types, which are mentioned here. See method "IsPrimitv" for more details.
			Complex,
			TriangularPrism,
			RectangularPrism,
			Pyramid,
			NegativePyramid,
			Tetrahedron
		}
		/// <summary>
		/// The external solid handle.
		/// </summary>
		protected IntPtr solid						= IntPtr.Zero;
		// Info flags for solid behavior  
		private SolidFlags solidFlags;
		// The face polygons read during deserialization
		private readonly Poly3ExList facesPolys;
		#endregion

		#region Constructors/Destructor/Operators
		/// <summary>
		/// Create a new solid object.
		/// </summary>
		public Solid()
		{
			// An engine exception is only logged here. The zero-handle check after it is what
			// turns a failure into an exception.
			try
			{
				solid = Adapter.CreateSolid();
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Constructor", ex.Message, LoggingType.Exception);
			}
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("Creation of external solid failed.");
		}
		/// <summary>
		/// Create a deep copy of the given solid.
		/// </summary>
		/// <param name="source"></param>
		public Solid(Solid source)
		{
			if (null == source)
				throw new BaseArgumentNullException("source");
			else if (IntPtr.Zero == source.solid)
				throw new BaseArgumentException("Parameter 'source' not a valid solid. External solid is null.");

			// Clone texture matrix T^-1
			this.inverseTextureMatrix = null;
			if (null != source.TextureMatrixInverted)
				this.inverseTextureMatrix = (Matrix34)source.TextureMatrixInverted.Clone();

			// Clone external solid object.
			try
			{
				solid = Adapter.CopySolid(source.solid);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Copy-Constructor", ex.Message, LoggingType.Exception);
			}
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("creation of external solid failed");

			// Clone all other associated data.
			this.materialInfo = source.materialInfo;
			this.tag = source.tag;
		}
		// Constructor for internal use only.
		private Solid(IntPtr externalSolid)
		{
			if (IntPtr.Zero == externalSolid)
				throw new BaseArgumentException("Parameter 'externalSolid' not a valid solid. External solid is null.");

			solid = externalSolid;
		}

		/// <summary>
		/// Chains to the default constructor so a fresh empty handle exists. The stored faces are
		/// only turned back into geometry in OnDeserialization.
		/// </summary>
		protected Solid(SerializationInfo info, StreamingContext context) : this()
		{
			facesPolys = (Poly3ExList)info.GetValue("Faces", typeof(Poly3ExList));
		}
		// Destructor
		~Solid()
		{
			Dispose(false);
		}
		private void Dispose(bool disposing)
		{
			// Deterministic Cleaning
			if (!disposed)
			{
				if (IntPtr.Zero != solid)
				{
					try
					{
						// The solid is emptied before the handle is released.
						Clear();
						Adapter.DisposeSolid(ref solid);
					}
					catch(Exception ex)
					{
						Logging.Log(this, "Dispose", ex.Message, LoggingType.Exception);
					}
				}
			}
			disposed = true;
		}
		/// <summary>
		/// To dispose all memory occupied by external solid which has to be freed manually. This object should be
		/// disposed if the life time of this object is over.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Creates—by cloning if necessary—a deep copy of this solid.
		/// </summary>
		/// <returns>
		/// An object with the same value as this one, and which doesn't share any
		/// storage aside from the managed objects it refers to. The returned
		/// Solid has even an own external solid object.
		/// </returns>
		public object Clone()
		{
			return new Solid(this);
		}

		// Serialization support
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only face polygons are stored. Materials, texture matrix, tag and flags are not
			// serialized.
			info.AddValue("Faces", FacesPolys());
		}

		// Serialization support
		public virtual void OnDeserialization(Object sender)
		{
			// Only the outer contour of each stored face is rebuilt, with material 0, so holes and
			// material IDs are lost.
			if (null != this.facesPolys && this.facesPolys.Count > 0)
			{
				Poly3List polys = new Poly3List(this.facesPolys.Count);
				foreach (Poly3Ex polyEx in this.facesPolys)
					polys.Add(polyEx.Contours[0]);
				Construct(polys);
			}
		}

		#region Operator overloading
		/// <summary>
		/// The operators build a new solid and leave both operands unchanged. The caller owns and
		/// must dispose the result.
		/// </summary>
		public static Solid operator+ (Solid lhs, Solid rhs)
		{
			return Solid.Union(lhs, rhs);
		}
		public static Solid operator* (Solid lhs, Solid rhs)
		{
			return Solid.Intersection(lhs, rhs);
		}
		public static Solid operator- (Solid lhs, Solid rhs)
		{
			return Solid.Difference(lhs, rhs);
		}
		#endregion
		#endregion

		#region Public methods

		#region ***** Solid generation methods *****
		/// <summary>
		/// Creates a box in an external solid with potentially differing materials on top, bottom and lateral faces.
		/// </summary>
		/// <param name="boxDiagonal"></param>
		/// <param name="topMaterialID">Material ID of the top face.</param>
		/// <param name="bottomMaterialID">Material ID of the bottom face.</param>
		/// <param name="lateralMaterialID">Default Material ID of the lateral faces.</param>
		public void Box(Brivelin.CyMath.Vector3 boxDiagonal, int topMaterialID, int bottomMaterialID, int lateralMaterialID)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == boxDiagonal)
				throw new BaseArgumentNullException("boxDiagonal");

			try
			{
				Adapter.SolidBox(solid, boxDiagonal, topMaterialID, bottomMaterialID, lateralMaterialID);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Box", ex.Message, LoggingType.Exception);
			}
		}
		/// <summary>
		/// Create a box with boxDiagonal as diagonal and sets all material ID to 0.
		/// </summary>
		/// <param name="boxDiagonal">the direction vector of the box geometry</param>
		public void Box(Brivelin.CyMath.Vector3 boxDiagonal)
		{
			Box(boxDiagonal, 0, 0, 0);
		}
		/// <summary>
		/// Create a solid by extruding a given 2dPolygon in horizontal direction in an external solid with potentially
		/// differing materials on top, bottom and lateral faces.
		/// </summary>
		/// <param name="bottomPoly">the source polygon which must be closed with fixed z-value.</param>
		/// <param name="topPoly">topPoly must be the same as source polygon but with another fixed z-value.</param>
		/// <param name="autoFaceOrientation">Auto orientation operation for the 3-dimensional callers.</param>
		/// <param name="topMaterialID">Material ID of the top face.</param>
		/// <param name="bottomMaterialID">Material ID of the bottom face.</param>
		/// <param name="lateralMaterialID">Default Material ID of the lateral faces.</param>
		public void PolyBox(Poly3 bottomPoly, Poly3 topPoly, PolyBoxAutoFaceOrientation autoFaceOrientation, int topMaterialID, int bottomMaterialID, int lateralMaterialID)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == bottomPoly)
				throw new BaseArgumentNullException("bottomPoly");
			if (null == topPoly)
				throw new BaseArgumentNullException("topPoly");
			// The bottom and top contours must have the same number of points, at least 3, because
			// side face i is built from edge i of both.
			if (null == bottomPoly || null == topPoly || bottomPoly.PointCount != topPoly.PointCount || bottomPoly.PointCount < 3)
				throw new BaseInvalidOperationException("Invalid solid contour.");

			// Ensure the polys to be closed!
			bottomPoly.Closed = true;
			topPoly.Closed = true;

			// Create 3D polygons for the single faces
			Poly3List polys = new Poly3List();

			ArrayList materialIDs = new ArrayList();

			// For the winding modes, each side face is tagged with normal × edge direction of the
			// chosen polygon. A side face whose plane normal matches that tag is reverted below.
			Vector3 normalBottom = null;
			if (PolyBoxAutoFaceOrientation.CenterAndBottomPolyWinding == autoFaceOrientation)
				normalBottom = bottomPoly.GetPolygonPlane().Normal;
			else if (PolyBoxAutoFaceOrientation.CenterAndTopPolyWinding == autoFaceOrientation)
				normalBottom = topPoly.GetPolygonPlane().Normal;

			Line3List bottomEdges = bottomPoly.GetEdges();
			Line3List topEdges = topPoly.GetEdges();
			for (int i = 0; i < bottomEdges.Count; i++)
			{
				Poly3 poly1  = new Poly3();
				poly1.Closed = true;
				poly1.Points.Add(bottomEdges[i].p1);
				poly1.Points.Add(bottomEdges[i].p2);
				poly1.Points.Add(topEdges[i].p2);
				poly1.Points.Add(topEdges[i].p1);
				if (null != normalBottom)
				{
					if (PolyBoxAutoFaceOrientation.CenterAndBottomPolyWinding == autoFaceOrientation)
					{
						Vector3 n = normalBottom.CrossProduct(bottomEdges[i].GetDirection(true));
						poly1.Tag = n;
					}
					else if (PolyBoxAutoFaceOrientation.CenterAndTopPolyWinding == autoFaceOrientation)
					{
						Vector3 n = normalBottom.CrossProduct(topEdges[i].GetDirection(true));
						poly1.Tag = n;
					}
				}
				polys.Add(poly1);
				materialIDs.Add(lateralMaterialID);
			}
			// Material IDs are added in step with the polygons: first the lateral faces in edge
			// order, then the bottom, then the top.
			polys.Add(bottomPoly);
			materialIDs.Add(bottomMaterialID);
			polys.Add(topPoly);
			materialIDs.Add(topMaterialID);

			// A point inside the solid to orient the faces
			Vector3 center = bottomPoly.GetCenter();
			// The midpoint between the centres of the top and bottom polygons serves as the inside
			// point. With CenterOnly, every face that has this point in front of it is turned to
			// face away. This assumes the extrusion is convex enough for the midpoint to lie
			// inside.
			Vector3 originInside = (new Line3(topPoly.GetCenter(), center)).CreateCollinearPointEx(0.5);

			foreach (Poly3 poly in polys)
			{
				Plane plane = poly.GetPolygonPlane();
				Util.PlaneSide planeSide = plane.GetPlaneSide(originInside);
				switch (autoFaceOrientation)
				{
					case PolyBoxAutoFaceOrientation.CenterOnly:
					{
						if (Util.PlaneSide.Front == planeSide)
							poly.Revert();
						break;
					}
					case PolyBoxAutoFaceOrientation.CenterAndBottomPolyWinding:
					case PolyBoxAutoFaceOrientation.CenterAndTopPolyWinding:
					{
						if (poly == bottomPoly || poly == topPoly)
						{
							if (Util.PlaneSide.Front == planeSide)
								poly.Revert();
						}
						else if (null != poly.Tag && plane.Normal.NearEqual(((Vector3)poly.Tag), 1e-05))
							poly.Revert();
						break;
					}
				}
			}

			int[] matIDs = new int[materialIDs.Count];
			materialIDs.CopyTo(matIDs);
			Construct(polys, matIDs);

			// For the given polygons there is a possibility to set the texture matrix
			inverseTextureMatrix = new Matrix34(bottomPoly.Points[0], bottomPoly.Points[1], true);
		}
		/// <summary>
		/// Like PolyBox above with centered face orientation.
		/// </summary>
		/// <param name="bottomPoly">the bottom polygon, must be closed and in x-y-plane with fixed z-value</param>
		/// <param name="topPoly">the top polygon dublicates the points of the bottom polygon but has another z-value for all points</param>
		/// <param name="topMaterialID">Material ID of the top face.</param>
		/// <param name="bottomMaterialID">Material ID of the bottom face.</param>
		/// <param name="lateralMaterialID">Default Material ID of the lateral faces.</param>
		public void PolyBox(Poly3 bottomPoly, Poly3 topPoly, int topMaterialID, int bottomMaterialID, int lateralMaterialID)
		{
			PolyBox(bottomPoly, topPoly, PolyBoxAutoFaceOrientation.CenterOnly, topMaterialID, bottomMaterialID, lateralMaterialID);
		}
		/// <summary>
		/// Like PolyBox above but sets all material IDs to 0 (zero).
		/// </summary>
		/// <param name="bottomPoly">the bottom polygon, must be closed and in x-y-plane with fixed z-value</param>
		/// <param name="topPoly">the top polygon dublicates the points of the bottom polygon but has another z-value for all points</param>
		public void PolyBox(Poly3 bottomPoly, Poly3 topPoly)
		{
			PolyBox(bottomPoly, topPoly, 0, 0, 0);
		}
		/// <summary>
		/// Expects a polygon list of outer contours and holes. Positive wound polygons are united,
		/// all other polygons are subtracted as holes.
		/// </summary>
		/// <param name="contours">Destination contours, outer polygons and holes</param>
		/// <param name="level">the elevation (z-value) of the contour area</param>
		/// <param name="height">the height of the contour area</param>
		/// <param name="topMaterialID">Material ID of the top face.</param>
		/// <param name="bottomMaterialID">Material ID of the bottom face.</param>
		/// <param name="lateralMaterialID">Default Material ID of the lateral faces.</param>
		public void PolyBoxWithHoles(Poly2List contours, double level, double height, int topMaterialID, int bottomMaterialID, int lateralMaterialID)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == contours)
				throw new BaseArgumentNullException("contours");
			if (0 == contours.Count)
				throw new BaseArgumentException("Given contour list is empty.");

			// Collect the outer solids and the hole solids.
			SolidCollList solids1 = new SolidCollList();
			SolidCollList solids2 = new SolidCollList();

			for (int j = 0; j < contours.Count; j++)
			{
				Solid firstSolid = new Solid();
				// Positive contours are outer bodies. Other contours become hole bodies 0.01
				// taller at both ends, so the difference does not leave coplanar faces. Example:
				// level 0 and height 3 give a hole from -0.01 to 3.01.
				if (contours[j].Winding == Util.WindingRule.Positive)
					firstSolid.PolyBox(new Poly3(contours[j], level), new Poly3(contours[j], level + height), Solid.PolyBoxAutoFaceOrientation.CenterAndTopPolyWinding, topMaterialID, bottomMaterialID, lateralMaterialID);
				else
					firstSolid.PolyBox(new Poly3(contours[j], level - Solid.offset), new Poly3(contours[j], level + height + Solid.offset), Solid.PolyBoxAutoFaceOrientation.CenterAndTopPolyWinding, topMaterialID, bottomMaterialID, lateralMaterialID);

				if (contours[j].Winding == Util.WindingRule.Positive)
					solids1.Add(firstSolid);
				else
					solids2.Add(firstSolid);
			}

			// At least one positively wound contour is needed, because everything is accumulated
			// into solids1[0].
			for (int j = 1; j < solids1.Count; j++)
				solids1[0].Union(solids1[j]);

			for (int j = 0; j < solids2.Count; j++)
				solids1[0].Difference(solids2[j]);

			try
			{
				// The result replaces this solid's handle with a copy of the accumulated body. The
				// old handle is freed first, so a failed copy leaves a null handle and throws below.
				Adapter.DisposeSolid(ref solid);
				solid = Adapter.CopySolid(solids1[0].solid);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "PolyBoxWithHoles", ex.Message, LoggingType.Exception);
			}
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid creation failed.");
		}
		/// <summary>
		/// Like above but sets all material IDs to 0 (zero)
		/// </summary>
		/// <param name="contours">Destination contours, outer polygons and holes</param>
		/// <param name="level">the elevation (z-value) of the contour area</param>
		/// <param name="height">the height of the contour area</param>
		public void PolyBoxWithHoles(Poly2List contours, double level, double height)
		{
			PolyBoxWithHoles(contours, level, height, 0, 0, 0);
		}
		/// <summary>
		/// Create a sphere with a given radius and the two given values specifing
		/// the number of segments around horizontal and vertical. All faces will get the given materialID.
		/// </summary>
		/// <param name="radius">the radius of the sphere</param>
		/// <param name="verticalSegments">the subdivision on the vertical axis</param>
		/// <param name="horizontalSegments">the subdivision on the horizontal axis</param>
		/// <param name="materialID">the materialID of all faces</param>
		public void Sphere(double radius, int verticalSegments, int horizontalSegments, int materialID)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			try
			{
				Adapter.SolidSphere(solid, radius, verticalSegments, horizontalSegments, materialID);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Sphere", ex.Message, LoggingType.Exception);
			}
		}
		/// <summary>
		/// Like 'Sphere' above, but with predefined segments and a materialID of 0 (zero).
		/// </summary>
		public void Sphere(double radius)
		{
			Sphere(radius, Solid.DefaultNumberOfSegments, Solid.DefaultNumberOfSegments, 0);
		}
		/// <summary>
		/// Create a cylinder with the given radius and height. segments indicates how often additional faces
		/// along the ground and underside have to be added.
		/// </summary>
		/// <param name="radius"></param>
		/// <param name="height"></param>
		/// <param name="segments">Number of faces at ground and underside.</param>
		/// <param name="topMaterialID">Material ID of the top face.</param>
		/// <param name="bottomMaterialID">Material ID of the bottom face.</param>
		/// <param name="lateralMaterialID">Default Material ID of the lateral faces.</param>
		public void Cylinder(double radius, double height, int segments,
							int topMaterialID, int bottomMaterialID, int lateralMaterialID)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			try
			{
				Adapter.SolidCylinder(solid, radius, height, segments,
									topMaterialID, bottomMaterialID, lateralMaterialID);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Cylinder", ex.Message, LoggingType.Exception);
			}
		}
		/// <summary>
		/// Like above but with the default number of segments and sets all material IDs to 0 (zero)
		/// </summary>
		/// <param name="radius">cylinder bottom and top base radius</param>
		/// <param name="height">cylinder height</param>
		public void Cylinder(double radius, double height)
		{
			Cylinder(radius, height, Solid.DefaultNumberOfSegments, 0, 0, 0);
		}
		/// <summary>
		/// Create a torus (donut).
		/// </summary>
		/// <param name="radius1">the radius from the middle of the torus hole to the middle of the surrounding tube</param>
		/// <param name="radius2">the radius of the surrounding tube</param>
		/// <param name="segmentsRadius1">how many polygons vertical around the torus</param>
		/// <param name="segmentsRadius2">how many polygons horizontal around the tube</param>
		/// <param name="materialID">the material of all torus faces</param>
		public void Torus(double radius1, double radius2, int segmentsRadius1, int segmentsRadius2, int materialID)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			try
			{
				Adapter.SolidTorus(solid, radius1, radius2, segmentsRadius1, segmentsRadius2, materialID);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Torus", ex.Message, LoggingType.Exception);
			}
		}
		/// <summary>
		/// Create a torus (donut) split into the default number of segments per circle (see above) and material of 0 (zero) for all faces.
		/// </summary>
		public void Torus(double radius1, double radius2)
		{
			Torus(radius1, radius2, Solid.DefaultNumberOfSegments, Solid.DefaultNumberOfSegments, 0);
		}
		/// <summary>
		/// Create a cone or a frustrum (if topRadius > 0) with the given radius and height.
		/// Segments indicates how often faces along the underside and the ground have
		/// to be added.
		/// </summary>
		/// <param name="bottomRadius"></param>
		/// <param name="topRadius">A value of zero (0) creates a cone, otherwise a frustrum.</param>
		/// <param name="height"></param>
		/// <param name="segments">Number of faces at ground and underside.</param>
		/// <param name="topMaterialID">Material ID of the top face.</param>
		/// <param name="bottomMaterialID">Material ID of the bottom face.</param>
		/// <param name="lateralMaterialID">Default Material ID of the lateral faces.</param>
		public void Frustrum(double bottomRadius, double topRadius, double height, int segments,
							 int topMaterialID, int bottomMaterialID, int lateralMaterialID)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			try
			{
				Adapter.SolidFrustrum(solid, bottomRadius, topRadius, height, segments,
										topMaterialID, bottomMaterialID, lateralMaterialID);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Frustrum", ex.Message, LoggingType.Exception);
			}
		}
		/// <summary>
		/// Creates a cone or a frustrum similar to above with the default number of segments and all material IDs are zero (0).
		/// </summary>
		/// <param name="bottomRadius">the radius of the bottom circle</param>
		/// <param name="topRadius">the radius of the top circle, if 0 (zero) its a cone, if >0 its a frustrum</param>
		/// <param name="height">the height of the</param>
		public void Frustrum(double bottomRadius, double topRadius, double height)
		{
			Frustrum(bottomRadius, topRadius, height, Solid.DefaultNumberOfSegments, 0, 0, 0);
		}
		#endregion

		#region ***** Sweeping methods *****
		/// <summary>
		/// Sweeps given polygon into another direction with given materials for top, bottom and all other faces.
		/// </summary>
		/// <param name="basePolygon">The shape which is extruded (sweeped).</param>
		/// <param name="sweepVector">Relative sweeping vector in xyz</param>
		/// <param name="topMaterialID">Material ID of the top face.</param>
		/// <param name="bottomMaterialID">Material ID of the bottom face.</param>
		/// <param name="lateralMaterialID">Default Material ID of the lateral faces.</param>
		public void Sweep(Poly3 basePolygon, Vector3 sweepVector,
						  int topMaterialID, int bottomMaterialID, int lateralMaterialID)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == basePolygon)
				throw new BaseArgumentNullException("basePolygon");
			if (null == sweepVector)
				throw new BaseArgumentNullException("sweepVector");

			try
			{
				Adapter.SolidSweep(solid, basePolygon, sweepVector,
									topMaterialID, bottomMaterialID, lateralMaterialID);
			}
			catch(Exception ex)
			{
				Logging.Log(this, "Sweep(Poly3, Vector3, int, int, int)", ex.Message, LoggingType.Exception);
			}
		}
		/// <summary>
		/// Create a solid with the given poly3 as base polygon and sweep further with the given direction vector
		/// until it fits the last created solid face. Sets all material IDs to 0 (zero). No clipping applied.
		/// </summary>
		/// <param name="basePolygon">the basic polygon</param>
		/// <param name="sweepVector">sweep factor and orientation in x, y, z</param>
		public void Sweep(Poly3 basePolygon, Vector3 sweepVector)
		{
			Sweep(basePolygon, sweepVector, 0, 0, 0);
		}
		/// <summary>
		/// Sweeps given polygon into another direction with given materials for top, bottom and all other faces.
		/// </summary>
		/// <param name="basePolygon">The shape which is extruded (sweeped).</param>
		/// <param name="sweepVector">Relative sweeping vector in xyz</param>
		/// <param name="topMaterialID">Material ID of the top face.</param>
		/// <param name="bottomMaterialID">Material ID of the bottom face.</param>
		/// <param name="lateralMaterialID">Default Material ID of the lateral faces.</param>
		public void Sweep(Poly3Ex basePolygon, Vector3 sweepVector,
						  int topMaterialID, int bottomMaterialID, int lateralMaterialID)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == basePolygon)
				throw new BaseArgumentNullException("basePolygon");
			if (null == sweepVector)
				throw new BaseArgumentNullException("sweepVector");

			try
			{
				Adapter.SolidSweep(solid, basePolygon, sweepVector,
									topMaterialID, bottomMaterialID, lateralMaterialID);
			}
			catch(Exception ex)
			{
				Logging.Log(this, "Sweep(Poly3Ex, Vector3, int, int, int)", ex.Message, LoggingType.Exception);
			}
		}
		/// <summary>
		/// Create a solid with the given poly3 as base polygon and sweep further with the given direction vector
		/// until it fits the last created solid face. Sets all material IDs to 0 (zero). No clipping applied.
		/// </summary>
		/// <param name="basePolygon">the basic polygon</param>
		/// <param name="sweepVector">sweep factor and orientation in x, y, z</param>
		public void Sweep(Poly3Ex basePolygon, Vector3 sweepVector)
		{
			Sweep(basePolygon, sweepVector, 0, 0, 0);
		}
		/// <summary>
		/// Sweeps given polygon along another polygons path with given materials for top, bottom and all other faces.
		/// </summary>
		/// <param name="basePolygon">The shape which is extruded (sweeped).</param>
		/// <param name="sweepPolygon">Sweeping polygon.</param>
		/// <param name="topMaterialID">Material ID of the top face.</param>
		/// <param name="bottomMaterialID">Material ID of the bottom face.</param>
		/// <param name="lateralMaterialID">Default Material ID of the lateral faces.</param>
		/// <param name="sectionMaterialID">Preferred section plane material ID if necessary.</param>
		public void Sweep(Poly3 basePolygon, Poly3 sweepPolygon,
						  int topMaterialID, int bottomMaterialID, int lateralMaterialID, int sectionMaterialID)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == basePolygon)
				throw new BaseArgumentNullException("basePolygon");
			if (null == sweepPolygon)
				throw new BaseArgumentNullException("sweepPolygon");

			int worldVectors		= sweepPolygon.PointCount;
			int pathVectors			= sweepPolygon.EdgeCount;

			// A sweep path with no edges leaves this solid untouched.
			if (pathVectors < 1)
				return;

			// A single edge needs no joints. The profile is swept by the edge length along z and
			// then moved onto the edge.
			if (pathVectors == 1)
			{
				Line3 l = sweepPolygon.GetEdge(0);
				try
				{
					Adapter.SolidSweep(solid, basePolygon, new Vector3(0.0, 0.0, l.Length),
										topMaterialID, bottomMaterialID, lateralMaterialID);
				}
				catch (Exception ex)
				{
					Logging.Log(this, ex);
				}

				Matrix34 t = Matrix34.RotationY(0.0, -1.0) * Matrix34.FromTwoPoints(l.p1, l.p2);
				Transform(new Matrix4(t));
				return;
			}

			// There is one bisection plane per path vertex. Interior vertices get the angle
			// bisector of their two edges. The ends of an open path get a plane square to the end
			// edge. A closed path wraps the first and last vertex around to its neighbour across
			// the seam.
			Plane[] bisecPlanes = new Plane[worldVectors];
			for (int i = 0; i < worldVectors; i++)
			{
				if (i == 0)
				{
					if (sweepPolygon.Closed)
						bisecPlanes[i] = Solid.CreateBisectionPlane(sweepPolygon.Points[worldVectors-1], sweepPolygon.Points[0], sweepPolygon.Points[1]);
					else
						bisecPlanes[i] = Solid.CreateBisectionPlane(sweepPolygon.Points[0], sweepPolygon.Points[1]);
				}
				else if (i == worldVectors - 1)
				{
					if (sweepPolygon.Closed)
						bisecPlanes[i] = Solid.CreateBisectionPlane(sweepPolygon.Points[i - 1], sweepPolygon.Points[i], sweepPolygon.Points[0]);
					else
					{
						// This plane is built from the end point back to the previous point, then
						// its normal is inverted. The result passes through the last point with
						// its normal along the last edge's direction, matching the orientation of
						// the interior planes.
						bisecPlanes[i] = Solid.CreateBisectionPlane(sweepPolygon.Points[i], sweepPolygon.Points[i - 1]);
						bisecPlanes[i].Normal.Invert();
					}
				}
				else
					bisecPlanes[i] = Solid.CreateBisectionPlane(sweepPolygon.Points[i - 1], sweepPolygon.Points[i], sweepPolygon.Points[i + 1]);
			}

			Line3[] pathLines = new Line3[pathVectors];
			BBox3 bb = basePolygon.GetBBox();
			// Each path edge is lengthened past its joints so that neighbouring segments overlap
			// before they are trimmed at the bisection planes. The extension is at least 10 and at
			// least the larger side of the profile's bounding box. Example: a 4 x 25 profile gives
			// 25.
			double textureEpsilon = Math.Max(Solid.textureEpsilon, Math.Max(bb.Width, bb.Height));
			// On an open path the free outer ends are not extended, only the ends that meet
			// another segment. The first segment is extended at p2 only and the last at p1 only.
			for (int i = 0; i < pathVectors; i++)
			{
				pathLines[i] = sweepPolygon.GetEdge(i);
				if ((i == 0) && (!sweepPolygon.Closed))
					pathLines[i].Extend(0.0, textureEpsilon);
				else if ((i == pathVectors-1) && (!sweepPolygon.Closed))
					pathLines[i].Extend(textureEpsilon, 0.0);
				else
					pathLines[i].Extend(textureEpsilon, textureEpsilon);
			}

			// Each path edge gets its own swept segment. A segment is swept along z, placed from
			// its edge's p1 to p2, and then cut back to the bisection planes at both of its
			// joints.
			Solid[] slaveSolid = new Solid[pathVectors];
			for (int i = 0; i < pathVectors; i++)
			{
				Line3 line = pathLines[i];
				slaveSolid[i] = new Solid();
				try
				{
					Adapter.SolidSweep(slaveSolid[i].solid, basePolygon, new Vector3(0.0, 0.0, line.Length),
										topMaterialID, bottomMaterialID, lateralMaterialID);
				}
				catch (Exception ex)
				{
					Logging.Log(this, ex);
				}

				Matrix34 t = Matrix34.RotationY(0.0, -1.0) * Matrix34.FromTwoPoints(line.p1, line.p2);
				slaveSolid[i].Transform(new Matrix4(t));

				int v1, v2;

				v1 = i;
				// For a closed path the last edge ends at vertex 0, so the modulo wraps v2 back to
				// the first bisection plane.
				v2 = (i+1) % worldVectors;

				// The first segment of an open path is trimmed only at its far joint and the last
				// only at its near joint. The unextended free ends already lie on the path's end
				// points.
				if ((i == 0) && (!sweepPolygon.Closed))
				{
					Solid half1 = new Solid();
					Solid half2 = new Solid();
					// Only one half is kept. The other half and the untrimmed segment are disposed
					// at once, since every handle is external memory.
					slaveSolid[i].Split(bisecPlanes[v2], half1, half2, sectionMaterialID);
					slaveSolid[i].Dispose();
					half1.Dispose();
					slaveSolid[i] = half2;
				}
				else if ((i == pathVectors - 1) && (!sweepPolygon.Closed))
				{
					Solid half1 = new Solid();
					Solid half2 = new Solid();
					slaveSolid[i].Split(bisecPlanes[v1], half1, half2, sectionMaterialID);
					slaveSolid[i].Dispose();
					half2.Dispose();
					slaveSolid[i] = half1;
				}
				else
				{
					Solid half1 = new Solid();
					Solid half2 = new Solid();
					slaveSolid[i].Split(bisecPlanes[v1], half1, half2, sectionMaterialID);
					slaveSolid[i].Dispose();
					half2.Dispose();
					slaveSolid[i] = half1;

					half1 = new Solid();
					half2 = new Solid();
					slaveSolid[i].Split(bisecPlanes[v2], half1, half2, sectionMaterialID);
					slaveSolid[i].Dispose();
					half1.Dispose();
					slaveSolid[i] = half2;
				}
			}

			// The result is rebuilt from nothing, so any previous geometry in this solid is
			// discarded before the trimmed segments are added.
			this.Clear();
			// Add the slave solids to this object
			for (int i = 0; i < pathVectors; i++)
				this.Merge(slaveSolid[i]);
		}
		/// <summary>
		/// Sweeps given polygon along another polygons path with given materials for top, bottom and all other faces.
		/// </summary>
		/// <param name="basePolygon">The shape which is extruded (sweeped).</param>
		/// <param name="sweepPolygon">Sweeping polygon.</param>
		/// <param name="planes">Planes whose normals orient the single sweep segments.</param>
		/// <param name="topMaterialID">Material ID of the top face.</param>
		/// <param name="bottomMaterialID">Material ID of the bottom face.</param>
		/// <param name="lateralMaterialID">Default Material ID of the lateral faces.</param>
		/// <param name="sectionMaterialID">Preferred section plane material ID if necessary.</param>
		public void Sweep(Poly2 basePolygon, Poly3 sweepPolygon, BaseList<Plane> planes, int topMaterialID, int bottomMaterialID, int lateralMaterialID, int sectionMaterialID)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == basePolygon)
				throw new BaseArgumentNullException("basePolygon");
			if (null == sweepPolygon)
				throw new BaseArgumentNullException("sweepPolygon");

			//Reverse fot the negative(back) segment.
			bool dirNegative	= basePolygon.Winding == Util.WindingRule.Positive;

			// Map the top view coordinates to the YZ-plane
			// x = 0			y = -x			z = y
			Poly3 testpoly		= new Poly3(basePolygon); 

			// Maps the plan coordinates into the YZ plane as (x, y) -> (0, -x, y), so the profile
			// can be swept along +x. Example: (3, 2) becomes (0, -3, 2).
			foreach(Vector3 it in testpoly.Points)
			{
				it.z	= it.y;
				it.y	= -it.x;
				it.x	= 0;
			}
			if (dirNegative) testpoly.Revert();

			int worldVectors		= sweepPolygon.PointCount;
			int pathVectors			= sweepPolygon.EdgeCount;

			if (pathVectors < 1)
				return;

			// A single edge needs no trimming. The profile is swept by the edge length and placed
			// using the first plane's normal.
			if (pathVectors == 1)
			{	// In case of the only 1 sweep vector
				Line3 ramplac	= sweepPolygon.GetEdge(0);
				try
				{
					Adapter.SolidSweep(solid, testpoly, new Vector3(ramplac.Length, 0.0, 0.0), topMaterialID, bottomMaterialID, lateralMaterialID);
				}
				catch (Exception ex)
				{
					Logging.Log(this, ex);
				}
				Vector3 sweepDir= ramplac.GetDirection(true);
				Vector3 sweepNom= planes[0].Normal;
				Vector3 newx	= sweepNom.CrossProduct(sweepDir);
				Matrix4 t= new Matrix4();
				t.SetCoordinateSystem(ramplac.p1, sweepDir, newx, sweepNom);
				Transform(t);
				return;
			}

			Plane[] bisecPlanes = new Plane[worldVectors];
			for (int i = 0; i < worldVectors; i++)
			{
				if (i == 0)
				{
					if (sweepPolygon.Closed)
						bisecPlanes[i] = Solid.CreateBisectionPlane(sweepPolygon.Points[worldVectors-1], sweepPolygon.Points[0], sweepPolygon.Points[1]);
					else
						bisecPlanes[i] = Solid.CreateBisectionPlane(sweepPolygon.Points[0], sweepPolygon.Points[1]);
				}
				else if (i == worldVectors - 1)
				{
					if (sweepPolygon.Closed)
						bisecPlanes[i] = Solid.CreateBisectionPlane(sweepPolygon.Points[i - 1], sweepPolygon.Points[i], sweepPolygon.Points[0]);
					else
					{
						bisecPlanes[i] = Solid.CreateBisectionPlane(sweepPolygon.Points[i], sweepPolygon.Points[i - 1]);
						bisecPlanes[i].Normal.Invert();
					}
				}
				else
					bisecPlanes[i] = Solid.CreateBisectionPlane(sweepPolygon.Points[i - 1], sweepPolygon.Points[i], sweepPolygon.Points[i + 1]);
			}

			Line3[] pathLines = new Line3[pathVectors];
			BBox2 bb = basePolygon.GetBBox();
			double textureEpsilon = Math.Max(Solid.textureEpsilon, Math.Max(bb.Width, bb.Height));
			for (int i = 0; i < pathVectors; i++)
			{
				pathLines[i] = sweepPolygon.GetEdge(i);
				if ((i == 0) && (!sweepPolygon.Closed))
					pathLines[i].Extend(0.0, textureEpsilon);
				else if ((i == pathVectors-1) && (!sweepPolygon.Closed))
					pathLines[i].Extend(textureEpsilon, 0.0);
				else
					pathLines[i].Extend(textureEpsilon, textureEpsilon);
			}

			Solid[] slaveSolid = new Solid[pathVectors];
			for (int i = 0; i < pathVectors; i++)
			{
				Line3 ramplac = pathLines[i];
				slaveSolid[i] = new Solid();
				try
				{
					Adapter.SolidSweep(slaveSolid[i].solid, testpoly, new Vector3(ramplac.Length, 0.0, 0.0), topMaterialID, bottomMaterialID, lateralMaterialID);
				}
				catch (Exception ex)
				{
					Logging.Log(this, ex);
				}

				int ii				= i;
				// An edge without its own entry in planes falls back to the first plane's normal.
				// The planes list must therefore hold at least one entry.
				if ( ii < 0 || ii >= planes.Count) ii = 0;
				Vector3 sweepDir	= ramplac.GetDirection(true);
				Vector3 sweepNom	= planes[ii].Normal;
				Vector3 newx		= sweepNom.CrossProduct(sweepDir);
				Matrix4 t= new Matrix4();
				// The local frame has its origin at the edge start, x along the edge, z along the
				// plane normal and y as normal × direction. The profile swept along +x therefore
				// ends up lying along the edge.
				t.SetCoordinateSystem(ramplac.p1, sweepDir, newx, sweepNom);
				slaveSolid[i].Transform(t);

				int v1, v2;

				v1 = i;
				v2 = (i+1) % worldVectors;

				if ((i == 0) && (!sweepPolygon.Closed))
				{
					Solid half1 = new Solid();
					Solid half2 = new Solid();
					slaveSolid[i].Split(bisecPlanes[v2], half1, half2, sectionMaterialID);
					slaveSolid[i].Dispose();
					half1.Dispose();
					slaveSolid[i] = half2;
				}
				else if ((i == pathVectors - 1) && (!sweepPolygon.Closed))
				{
					Solid half1 = new Solid();
					Solid half2 = new Solid();
					slaveSolid[i].Split(bisecPlanes[v1], half1, half2, sectionMaterialID);
					slaveSolid[i].Dispose();
					half2.Dispose();
					slaveSolid[i] = half1;
				}
				else
				{
					Solid half1 = new Solid();
					Solid half2 = new Solid();
					slaveSolid[i].Split(bisecPlanes[v1], half1, half2, sectionMaterialID);
					slaveSolid[i].Dispose();
					half2.Dispose();
					slaveSolid[i] = half1;

					half1 = new Solid();
					half2 = new Solid();
					slaveSolid[i].Split(bisecPlanes[v2], half1, half2, sectionMaterialID);
					slaveSolid[i].Dispose();
					half1.Dispose();
					slaveSolid[i] = half2;
				}
			}

			// Unlike the Poly3 overload, which merges its segments, these segments are united.
			this.Clear();
			// Add the slave solids to this object
			for (int i = 0; i < pathVectors; i++)
				this.Union(slaveSolid[i]);
		}
		/// <summary>
		/// Create a rotational solid with the given poly3 as base (profile) polygon and the outer border as rotation axis.
		/// </summary>
		/// <param name="basePolygon">the basic polygon and creation direction</param>
		/// <param name="segments">the amount of expanding steps until 360 degrees will be reached.</param>
		/// <param name="materialID">the internal materialID</param>
		public void Rotation(Poly3 basePolygon, int segments, int materialID)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == basePolygon)
				throw new BaseArgumentNullException("basePolygon");

			try
			{
				Adapter.SolidRotational(solid, basePolygon, segments, materialID);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
		}
		#endregion
		#region ***** Splitting & Building methods *****
		/// <summary>
		/// Creates two new solids: one on the upper side of the given plane, one on the down side.
		/// </summary>
		/// <param name="plane">Plane to cut this solid.</param>
		/// <param name="solidAbove">Cut solid, which is on the upper side of the given plane.</param>
		/// <param name="solidBelow">Cut solid, which is on the down side of the given plane.</param>
		/// <param name="sectionMaterialID">ID of the warping material of both solids.</param>
		public void Split(Plane plane, Solid solidAbove, Solid solidBelow, int sectionMaterialID)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == plane)
				throw new BaseArgumentNullException("plane");
			if (null == solidAbove)
				throw new BaseArgumentNullException("solidAbove");
			if (null == solidBelow)
				throw new BaseArgumentNullException("solidBelow");

			/* +++ Substitution +++
			 * d = 0 : (0,0,0) is the origin of the 3D coordinate system and it is the point, 
			 * which is common to all of the three planes (x-y-, x-z- und y-z-plane).
			 * d < 0 : the origin is on the positive side of the plane. 
			 * d > 0 : the origin is on the negative side of the plane. 
			 */
			plane.D *= -1.0;

			try
			{
				Adapter.SolidSplit(solid, plane, solidAbove.solid, solidBelow.solid, sectionMaterialID);
			}
			catch(Exception ex)
			{
				Logging.Log(this, "Split", ex.Message, LoggingType.Exception);
			}

			// d --> d not changed.
			plane.D *= -1.0;
		}
		/// <summary>
		/// Creates a 3d geometry based - all from scratch - on the given polygon list with the given material.
		/// </summary>
		/// <param name="polygons">Polygons which define the solid geometry.</param>
		/// <param name="materialID">Material ID for the solid.</param>
		public void Construct(Poly3List polygons, int materialID)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == polygons)
				throw new BaseArgumentNullException("polygons");

			try
			{
				Adapter.SolidConstruct(solid, polygons, materialID);
			}
			catch (Exception ex)
			{
				if (GlobalConfig.LoggingLevel != LoggingLevelType.None)
					Logging.Log(this, ex);
			}
		}
		/// <summary>
		/// Creates a 3d geometry based - all from scratch - on the given polygon list. Material IDs for every
		/// polygon surface are given by the second parameter.
		/// </summary>
		/// <param name="polygons">Polygons which define the solid geometry.</param>
		/// <param name="materialIDs">Material IDs for all surfaces defined in the polygon list. The first value is the material ID of the first surface.</param>
		public void Construct(Poly3List polygons, int[] materialIDs)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == polygons)
				throw new BaseArgumentNullException("polygons");
			if (null == materialIDs)
				throw new BaseArgumentNullException("materialIDs");
			if (materialIDs.Length < polygons.Count)
				throw new BaseArgumentException("Less material IDs than polygon faces.");

			try
			{
				Adapter.SolidConstruct(solid, polygons, materialIDs);
			}
			catch(Exception ex)
			{
				if (GlobalConfig.LoggingLevel != LoggingLevelType.None)
					Logging.Log(this, ex);
			}
		}
		/// <summary>
		/// Like above but with material ID 0 (zero) for all faces.
		/// </summary>
		/// <param name="polygons">Polygons which define the solid geometry.</param>
		public void Construct(Poly3List polygons)
		{
			Construct(polygons, 0);
		}
		/// <summary>
		/// Constructs a solid with all normals and texture coords defined as vertices.
		/// </summary>
		/// <param name="polygons">Polys with vertices</param>
		/// <param name="materialID">The material ID for all faces.</param>
		public void ConstructEx(VertexPoly3List polygons, int materialID)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == polygons)
				throw new BaseArgumentNullException("polygons");

			try
			{
				Adapter.SolidConstructEx(solid, polygons, materialID);
			}
			catch (Exception ex)
			{
				if (GlobalConfig.LoggingLevel != LoggingLevelType.None)
					Logging.Log(this, ex);
			}
		}
		/// <summary>
		/// Creates a 3d geometry based - all from scratch - on the given vertex polygon list. Material IDs for every
		/// polygon surface are given by the second parameter.
		/// </summary>
		/// <param name="polygons">Vertex polygons which define the solid geometry.</param>
		/// <param name="materialIDs">Material IDs for all surfaces defined in the polygon list.</param>
		public void ConstructEx(VertexPoly3List polygons, int[] materialIDs)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == polygons)
				throw new BaseArgumentNullException("polygons");
			if (null == materialIDs)
				throw new BaseArgumentNullException("materialIDs");
			if (materialIDs.Length < polygons.Count)
				throw new BaseArgumentException("Less material IDs than polygon faces.");

			try
			{
				Adapter.SolidConstructEx(solid, polygons, materialIDs);
			}
			catch(Exception ex)
			{
				if (GlobalConfig.LoggingLevel != LoggingLevelType.None)
					Logging.Log(this, ex);
			}
		}
		/// <summary>
		/// Use this method for constructing a solid with full vertex data (position, normals, texture coords) and
		/// the material ID 0 (zero).
		/// </summary>
		/// <param name="polygons"></param>
		public void ConstructEx(VertexPoly3List polygons)
		{
			ConstructEx(polygons, 0);
		}
		#endregion
		#region ***** Building methods *****
		/// <summary>
		/// Performs a union (addition) of this solid and the given operand.
		/// This operation performs a merge if the solids do not intersect.
		/// </summary>
		/// <param name="operand">Solid to union with.</param>
		public void Union(Solid operand)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == operand)
				throw new BaseArgumentNullException("operand");
			else if (IntPtr.Zero == operand.solid)
				throw new BaseArgumentException("The operand's external solid is null.");
			
			// Backup concerning solids
			SolidOperationBackup backUp = new SolidOperationBackup(solid, operand.solid);

			try
			{
				Adapter.Union(solid, operand.solid);
			}
			catch(Exception ex)
			{
				// According to SpaceClaim all 3DSolid operations - except difference - are
				// destructive, i.e. the given source solids are also altered in that process.
				// Restore both solids...
				backUp.Restore(ref solid, ref operand.solid);
				Logging.Log(this, ex);
			}
			finally	{ backUp.Dispose(); }

			// A zero handle after the call means the operation left no solid, and this throws even
			// after a restore.
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid union failed.");
		}
		/// <summary>
		/// Does the same as Union(Solid), but returns a new united solid instead
		/// of operating on itself.
		/// </summary>
		/// <param name="operand">Solid to union with.</param>
		/// <returns>United solid.</returns>
		public Solid Unioned(Solid operand)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == operand)
				throw new BaseArgumentNullException("operand");
			else if (IntPtr.Zero == operand.solid)
				throw new BaseArgumentException("The operand's external solid is null.");

			Solid result = new Solid(this);
			result.Union(operand);
			return result;
		}
		/// <summary>
		/// Performs an intersection of this solid and the given operand.
		/// </summary>
		/// <param name="operand">Solid to intersect.</param>
		public void Intersection(Solid operand)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == operand)
				throw new BaseArgumentNullException("operand");
			else if (IntPtr.Zero == operand.solid)
				throw new BaseArgumentException("The operand's external solid is null.");

			// Backup concerning solids
			SolidOperationBackup backUp = new SolidOperationBackup(solid, operand.solid);

			try
			{
				Adapter.Intersection(solid, operand.solid);
			}
			catch(Exception ex)
			{
				// According to SpaceClaim all 3DSolid operations - except difference - are
				// destructive, i.e. the given source solids are also altered in that process.
				// Restore both solids...
				backUp.Restore(ref solid, ref operand.solid);
				Logging.Log(this, ex);
			}
			finally { backUp.Dispose(); }

			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid intersection failed.");
		}
		/// <summary>
		/// Does the same as Intersection(Solid), but returns a new intersected solid instead
		/// of operating on itself.
		/// </summary>
		/// <param name="operand">Solid to intersect.</param>
		/// <returns>Intersected solid.</returns>
		public Solid Intersectioned(Solid operand)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == operand)
				throw new BaseArgumentNullException("operand");
			else if (IntPtr.Zero == operand.solid)
				throw new BaseArgumentException("The operand's external solid is null.");

			Solid result = new Solid(this);
			result.Intersection(operand);
			return result;
		}
		/// <summary>
		/// Performs a difference (substraction) between this and the given solid.
		/// A merge operation is performed if both solids do not intersect.
		/// </summary>
		/// <param name="operand">Solid to difference with.</param>
		public void Difference(Solid operand)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == operand)
				throw new BaseArgumentNullException("operand");
			else if (IntPtr.Zero == operand.solid)
				throw new BaseArgumentException("The operand's external solid is null.");

			// Backup concerning solids
			SolidOperationBackup backUp = new SolidOperationBackup(solid, operand.solid);

			try
			{
				// Difference uses the same backup and restore as the other operations.
				Adapter.Difference(solid, operand.solid);
			}
			catch(Exception ex)
			{
				// According to SpaceClaim all 3DSolid operations - except difference - are
				// destructive, i.e. the given source solids are also altered in that process.
				// Restore both solids...
				backUp.Restore(ref solid, ref operand.solid);
				Logging.Log(this, ex);
			}
			finally	{ backUp.Dispose(); }

			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid difference failed.");
		}
		/// <summary>
		/// Does the same as Difference(Solid), but returns a new subtracted solid instead
		/// of operating on itself.
		/// </summary>
		/// <param name="operand">Solid to difference with.</param>
		/// <returns>Subtracted solid.</returns>
		public Solid Differenced(Solid operand)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == operand)
				throw new BaseArgumentNullException("operand");
			else if (IntPtr.Zero == operand.solid)
				throw new BaseArgumentException("The operand's external solid is null.");

			Solid result = new Solid(this);
			result.Difference(operand);
			return result;
		}
		/// <summary>
		/// Subtracting the received clip solid from this solid.
		/// The operation does nothing in case the clip solid's bounds does not intersect
		/// with this solid's bounds. In case one of solids is empty the method exits too.
		/// </summary>
		/// <param name="clipSolid">Clip solid to substract.</param>
		public void SubtractSolid(Solid clipSolid)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == clipSolid)
				throw new BaseArgumentNullException("operand");
			else if (IntPtr.Zero == clipSolid.solid)
				throw new BaseArgumentException("The operand's external solid is null.");

			// Empty or broken solids are skipped without error. IsComputable honours
			// IgnoreIntegrity.
			if (!IsComputable || !clipSolid.IsComputable)
				return;

			IBounds parentBounds	= GetBounds();

			try
			{
				IBounds childBounds = clipSolid.GetBounds();
				if (parentBounds.IntersectsBounds(childBounds))
				{
					// The clip solid is cloned, so the difference cannot alter the caller's solid.
					Solid tmp = (Solid)clipSolid.Clone();
					this.Difference(tmp);
					tmp.Dispose();
				}
			}
			catch (BaseException) { }
			catch (Exception ex) { Logging.Log(null, ex); }
		}
		/// <summary>
		/// Do the same as SubtractSolid (see above) but for several solids.
		/// </summary>
		/// <param name="clipSolids">Clip solids to substract.</param>
		public void SubtractSolids(SolidCollList clipSolids)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == clipSolids)
				throw new BaseArgumentNullException("operand");

			if (!IsComputable || 0 == clipSolids.Count)
				return;

			IBounds parentBounds	= GetBounds();

			foreach (Solid child in clipSolids)
			{
				try
				{
					// Null or non-computable entries are skipped. A failure on one child does not
					// stop the rest.
					if (null == child || !child.IsComputable)
						continue;

					IBounds childBounds = child.GetBounds();
					if (parentBounds.IntersectsBounds(childBounds))
					{
						Solid tmp = (Solid)child.Clone();
						this.Difference(tmp);
						tmp.Dispose();
					}
				}
				catch (BaseException) { }
				catch (Exception ex) { Logging.Log(null, ex); }
			}
		}
		/// <summary>
		/// Performs a merge operation with the passed in solid. This operation is faster than
		/// a union operation. Hint: Do not use this method for adding solids. If the solids don't
		/// intersect merging is much faster. But if the solids now overlap the engine can fail
		/// to create a valid operation result.
		/// </summary>
		/// <param name="operand">Solid to merge with.</param>
		public void Merge(Solid operand)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == operand)
				throw new BaseArgumentNullException("operand");
			else if (IntPtr.Zero == operand.solid)
				throw new BaseArgumentException("The operand's external solid is null.");

			// Backup concerning solids
			SolidOperationBackup backUp = new SolidOperationBackup(solid, operand.solid);

			try
			{
				Adapter.Merge(solid, operand.solid);
			}
			catch(Exception ex)
			{
				// According to SpaceClaim all 3DSolid operations - except difference - are
				// destructive, i.e. the given source solids are also altered in that process.
				// Restore both solids...
				backUp.Restore(ref solid, ref operand.solid);
				Logging.Log(this, ex);
			}
			finally	{ backUp.Dispose(); }

			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid merge failed.");
		}
		/// <summary>
		/// Does the same as Merge(Solid), but returns a new merged solid instead
		/// of operating on itself.
		/// </summary>
		/// <param name="operand">Solid to merge with.</param>
		/// <returns>Merged solid.</returns>
		public Solid Merged(Solid operand)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");
			if (null == operand)
				throw new BaseArgumentNullException("operand");
			else if (IntPtr.Zero == operand.solid)
				throw new BaseArgumentException("The operand's external solid is null.");

			Solid result = new Solid(this);
			result.Merge(operand);
			return result;
		}

		/// <summary>
		/// A static solid union (addition) operation.
		/// </summary>
		/// <param name="lhs">Left-hand-side operand (wrt position in the operation).</param>
		/// <param name="rhs">Right-hand-side operand (wrt position in the operation).</param>
		/// <returns>Result is undefined when the input solids don't intersect.</returns>
		public static Solid Union(Solid lhs, Solid rhs)
		{
			// The static operations work on copies of both arguments, so lhs and rhs are never
			// changed. The copy of rhs is disposed at once.
			if(lhs.solid == IntPtr.Zero || rhs.solid == IntPtr.Zero)
				throw new BaseException(@"external solid is null");

			Solid result = new Solid(lhs);
			using(Solid operand = new Solid(rhs))
			{
				result.Union(operand);
			}

			if(IntPtr.Zero == result.solid)
				throw new BaseException(@"'Union' external solid is null");

			return result;
		}
		/// <summary>
		/// A static solid intersection (multiplication) operation.
		/// </summary>
		/// <param name="lhs">Left-hand-side operand (wrt position in the operation).</param>
		/// <param name="rhs">Right-hand-side operand (wrt position in the operation).</param>
		/// <returns>Result is undefined when the input solids don't intersect.</returns>
		public static Solid Intersection(Solid lhs, Solid rhs)
		{
			if(lhs.solid == IntPtr.Zero || rhs.solid == IntPtr.Zero)
				throw new BaseException(@"external solid is null");

			Solid result = new Solid(lhs);
			using(Solid operand = new Solid(rhs))
			{
				result.Intersection(operand);
			}

			if(IntPtr.Zero == result.solid)
				throw new BaseException(@"'Intersection' external solid is null");

			return result;
		}
		/// <summary>
		/// A static solid difference (subtraction) operation.
		/// </summary>
		/// <param name="lhs">Left-hand-side operand (wrt position in the operation).</param>
		/// <param name="rhs">Right-hand-side operand (wrt position in the operation).</param>
		/// <returns>Result is undefined when the input solids don't overlap.</returns>
		public static Solid Difference(Solid lhs, Solid rhs)
		{
			if(lhs.solid == IntPtr.Zero || rhs.solid == IntPtr.Zero)
				throw new BaseException(@"external solid is null");

			Solid result = new Solid(lhs);
			using(Solid operand = new Solid(rhs))
			{
				result.Difference(operand);
			}

			if(IntPtr.Zero == result.solid)
				throw new BaseException(@"'Difference' external solid is null");

			return result;
		}
		/// <summary>
		/// A static solid merge operation.
		/// </summary>
		/// <param name="lhs">Left-hand-side operand (wrt position in the operation).</param>
		/// <param name="rhs">Right-hand-side operand (wrt position in the operation).</param>
		/// <returns>Result is undefined when the input solids overlap.</returns>
		public static Solid Merge(Solid lhs, Solid rhs)
		{
			if(lhs.solid == IntPtr.Zero || rhs.solid == IntPtr.Zero)
				throw new BaseException(@"external solid is null");

			Solid result = new Solid(lhs);
			using(Solid operand = new Solid(rhs))
			{
				result.Merge(operand);
			}

			if(IntPtr.Zero == result.solid)
				throw new BaseException(@"'difference' external solid is null");

			return result;
		}
		#endregion

		/// <summary>
		/// Rotate this object around the given axis and with the given angle (in radiant).
		/// The center parameter specifies the rotation center.
		/// </summary>
		/// <param name="center"></param>
		/// <param name="axis"></param>
		/// <param name="angle"></param>
		public void Rotate(Vector3 center, Vector3 axis, double angle)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			Matrix4 transMatrix = Matrix4.Rotation(center, axis, angle);
			Transform(transMatrix);
		}
		/// <summary>
		/// Alternative Rotation method, which expects the rotation angles (in radiant) instead of an axis and the rotation center.
		/// </summary>
		/// <param name="rotationX">rotation around the x-axis</param>
		/// <param name="rotationY">rotation around the y-axis</param>
		/// <param name="rotationZ">rotation around the z-axis</param>
		public void Rotate(double rotationX, double rotationY, double rotationZ)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			try
			{
				Adapter.Rotate(solid, rotationX, rotationY, rotationZ);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Rotate", ex.Message, LoggingType.Exception);
			}
		}
		/// <summary>
		/// Similar to 'Rotate' but performs the transformation on a copy of the solid which
		/// is returned.
		/// </summary>
		/// <param name="rotationX"></param>
		/// <param name="rotationY"></param>
		/// <param name="rotationZ"></param>
		/// <returns></returns>
		public Solid Rotated(double rotationX, double rotationY, double rotationZ)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			Solid ret = new Solid(this);

			try
			{
				Adapter.Rotate(ret.solid, rotationX, rotationY, rotationZ);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Rotated", ex.Message, LoggingType.Exception);
			}

			return ret;
		}
		/// <summary>
		/// Transform solid in size in relation to the coordinate system origin. A scale factor
		/// of 1 is the identity transformation while sF > 1 increases the solid ob jects's size.
		/// </summary>
		/// <param name="scaleFactor"></param>
		public void Scale(double scaleFactor)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			try
			{
				Adapter.Scale(solid, scaleFactor);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Scale", ex.Message, LoggingType.Exception);
			}
		}
		/// <summary>
		/// Similar to 'Scale' but performs the transformation on a copy of the solid which
		/// is returned.
		/// </summary>
		/// <param name="scaleFactor"></param>
		/// <returns></returns>
		public Solid Scaled(double scaleFactor)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			Solid ret = new Solid(this);

			try
			{
				Adapter.Scale(ret.solid, scaleFactor);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Scaled", ex.Message, LoggingType.Exception);
			}

			return ret;
		}
		/// <summary>
		/// Transform the solid object position in relation to the coordinate system origin
		/// with given direction vector.
		/// </summary>
		/// <param name="translateX"></param>
		/// <param name="translateY"></param>
		/// <param name="translateZ"></param>
		public void Translate(double translateX, double translateY, double translateZ)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			try
			{
				Adapter.Translate(solid, translateX, translateY, translateZ);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Translate", ex.Message, LoggingType.Exception);
			}
		}
		/// <summary>
		/// Similar to 'Translate' but performs the transformation on a copy of the solid which
		/// is returned.
		/// </summary>
		public Solid Translated(double translateX, double translateY, double translateZ)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			Solid ret = new Solid(this);

			try
			{
				Adapter.Translate(ret.solid, translateX, translateY, translateZ);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Translated", ex.Message, LoggingType.Exception);
			}

			return ret;
		}
		/// <summary>
		/// Similar 'Translate' above, but with Vector3 class.
		/// </summary>
		/// <param name="translationVector">the direction relative from center(0,0,0)</param>
		public void Translate(Vector3 translationVector)
		{
			Translate(translationVector.x, translationVector.y, translationVector.z);
		}
		/// <summary>
		/// Similar 'Translated' above, but with Vector3 class.
		/// </summary>
		/// <param name="translationVector">the direction relative from center(0,0,0)</param>
		public Solid Translated(Vector3 translationVector)
		{
			return this.Translated(translationVector.x, translationVector.y, translationVector.z);
		}
		/// <summary>
		/// Transform the direction and position of solid with Matrix4 matrix.
		/// </summary>
		/// <param name="transformation">the total transform matrix for position and direction</param>
		public void Transform(Matrix4 transformation)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			try
			{
				Adapter.Transform(solid, transformation);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Transform", ex.Message, LoggingType.Exception);
			}
		}
		/// <summary>
		/// Similar to 'Transform' but performs the transformation on a copy of the solid which
		/// is returned.
		/// </summary>
		/// <param name="transformation">the total transform matrix for position and direction</param>
		public Solid Transformed(Matrix4 transformation)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			Solid ret = new Solid(this);

			try
			{
				Adapter.Transform(ret.solid, transformation);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Transformed", ex.Message, LoggingType.Exception);
			}

			return ret;
		}
		#endregion

		#region Public Property discription
		/// <summary>
		/// A managed material info object the core does not know.
		/// </summary>
		public object MaterialInfo
		{
			get { return this.materialInfo;		}
			set { this.materialInfo = value;	}
		}
		/// <summary>
		/// Tag for the user in relation how this object is used.
		/// </summary>
		public object Tag
		{
			get { return tag;		}
			set	{ tag = value;		}
		}
		/// <summary>
		/// The inverted texture matrix T^-1 of this solid.
		/// </summary>
		public Matrix34 TextureMatrixInverted
		{
			get { return inverseTextureMatrix; }
			set { inverseTextureMatrix = value; }
		}

		/// <summary>
		/// This helper method returns true if this solid is empty, false otherwise;
		/// the method does not consider solid integrity.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				if (IntPtr.Zero == solid)
					return true;

				bool empty = true;
				try
				{
					// An engine failure reports the solid as empty.
					empty = Adapter.IsEmpty(solid);
				}
				catch (Exception ex)
				{
					Logging.Log(this, ex);
				}

				return empty;
			}
		}
		/// <summary>
		/// This helper method returns true if the solid has no errors; false otherwise.
		/// </summary>
		public bool IntegrityTest
		{
			get
			{
				// Unlike IsEmpty, a missing handle throws here. Any engine exception counts as
				// failed integrity.
				if (IntPtr.Zero == solid)
					throw new InvalidSolidException("External solid is null.");

				bool integrity = true;
				try
				{
					integrity = Adapter.IntegrityTest(solid);
				}
				catch (Exception)
				{
					integrity = false;
				}
				return integrity;
			}
		}
		/// <summary>
		/// Convenient access to this particular solid object flag.
		/// </summary>
		public bool IgnoreIntegrity
		{
			get { return FlagSet.AllFlagsSet(solidFlags, SolidFlags.IgnoreIntegrity); }
			set
			{
				int flags = (int)this.solidFlags;
				if (value)
					FlagSet.SetFlag(ref flags, (int)SolidFlags.IgnoreIntegrity);
				else
					FlagSet.RemoveFlag(ref flags, (int)SolidFlags.IgnoreIntegrity);

				solidFlags = (SolidFlags)flags;
			}
		}
		/// <summary>
		/// Returns true if this is primitve.
		/// Tetrahedron,Pyramid,NegativePyramid,Hexahedron(RectangularPrism),TriangularPrism
		/// </summary>
		public bool IsPrimitve
		{
			get { return SolidGeometryType.Complex != IsPrimitveAndGetType(null); }
		}
		/// <summary>
		/// This method checks whether the solid is empty or has integrity (if needed).
		/// </summary>
		public bool IsComputable
		{
			get
			{
				// With IgnoreIntegrity set, only emptiness is checked, and the integrity test is
				// never called.
				if (IgnoreIntegrity)
					return !IsEmpty;

				return !IsEmpty && IntegrityTest;
			}
		}
		/// <summary>
		/// Releases all external resources. Make solid empty without deleting it or deallocation of external memory.
		/// </summary>
		public void Clear()
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			try
			{
				Adapter.ClearSolid(solid);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Clear()", ex.Message, LoggingType.Exception);
			}
		}
		/// <summary>
		/// Mirror along x-y-Plane.
		/// </summary>
		public void Revert()
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			try
			{
				Adapter.Revert(solid);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Revert()", ex.Message, LoggingType.Exception);
			}
		}
		/// <summary>
		/// Returns the external solid's bounds setting min and max vector to opposite directions to start
		/// the bounding box calculation. If the external solid is NULL undefined results are returned.
		/// </summary>
		/// <returns>The external solid's bounds.</returns>
		public IBounds GetBounds()
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			try
			{
				Vector3 min = new Vector3();
				Vector3 max = new Vector3();
				Adapter.GetBounds(solid, min, max);
				return new BoundingBox(min, max);
			}
			catch (Exception e)
			{
				Logging.Log(this, e);
			}
			// Returns null when the engine fails, so callers must check before using the bounds.
			return null;
		}
		/// <summary>
		/// Returns the external solid's bounds setting <paramref name="min"/> and <paramref name="max"/> to opposite directions to start
		/// the bounding box calculation. If the external solid is null undefined results are returned.
		/// </summary>
		/// <param name="min">Minimum vector (x,y,z) of the bounding box.</param>
		/// <param name="max">Maximum vector (x,y,z) of the bounding box.</param>
		public void GetBounds(Vector3 min, Vector3 max)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			try
			{
				Adapter.GetBounds(solid, min, max);
			}
			catch (Exception e)
			{
				Logging.Log(this, e);
			}
		}

		/// <summary>
		/// Optimizes the external solid.
		/// </summary>
		public void Optimize()
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			try
			{
				Adapter.OptimizeSolid(solid);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
		}
		/// <summary>
		/// Retrieve the face polygons of this solid.
		/// Normals and texture coordinates of the faces are lost.
		/// </summary>
		/// <returns></returns>
		public Poly3ExList FacesPolys()
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			Face[] surfaces = null;
			try
			{
				surfaces = Adapter.GetGeometry(solid);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "FacesPolys()", ex.Message, LoggingType.Exception);
			}

			Poly3ExList ret = new Poly3ExList();

			if (null == surfaces || 0 == surfaces.Length)
				return ret;

			foreach (Face face in surfaces)
			{
				Poly3Ex polyEx = ExConversion(face);
				if (null != polyEx)
				ret.Add(polyEx);
			}

			return ret;
		}
		/// <summary>
		/// Retrieve facepolys from solid with given material and condition.
		/// </summary>
		/// <param name="materialID">target material id</param>
		/// <param name="only">true: only faces with the given material; false: all faces without it.</param>
		/// <returns></returns>
		public Poly3ExList GetFacesPolysMaterialSpecific(int materialID, bool only)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			Face[] surfaces = null;
			try
			{
				surfaces = Adapter.GetGeometry(solid);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "GetFacesPolysMaterialSpecific", ex.Message, LoggingType.Exception);
			}

			Poly3ExList ret = new Poly3ExList();

			if (null == surfaces || 0 == surfaces.Length)
				return ret;

			foreach (Face face in surfaces)
			{
				if (only)
				{
					if (face.SurfaceNb != materialID)
						continue;
				}
				else
				{
					if (face.SurfaceNb == materialID)
						continue;
				}

				Poly3Ex polyEx = ExConversion(face);
				if (null != polyEx)
					ret.Add(polyEx);
			}

			return ret;
		}
		/// <summary>
		/// Retrieve polygon surface on the given plane.
		/// </summary>
		/// <param name="plane">Theplane which you probe the polys.</param>
		/// <returns>List of Polyex bound in the given plane</returns>
		public Poly3ExList GetFacesPolysPlaneSpecific(Plane plane)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			Face[] surfaces = null;
			try
			{
				surfaces = Adapter.GetGeometry(solid);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "GetFacesPolysPlaneSpecific", ex.Message, LoggingType.Exception);
			}

			Poly3ExList ret = new Poly3ExList();

			if (null == surfaces || 0 == surfaces.Length)
				return ret;

			foreach (Face nextFace in surfaces)
			{
				Poly3Ex currPoly = ExConversion(nextFace);
				if (null != currPoly && 0 != currPoly.Contours.Count &&
					plane.EqualsEx(currPoly.Contours[0].GetPolygonPlane(), 1e-05))
				{
					// currPoly is reused: converting the face again would reverse its vertices a
					// second time and flip the winding.
					ret.Add(currPoly);
				}
			}

			return ret;
		}

		/// <summary>
		/// Create an editable scene node, this can be inserted into the scene graph. No back-faces are created.
		/// Every material used by the solid's faces gets its own geometry node.
		/// </summary>
		public ISceneNode VisualizationObject(IMaterialList materials)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			// Get topology and geometrie info 
			Face[] surfaces = null;
			try
			{
				surfaces = Adapter.GetGeometry(solid);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "VisualizationObject", ex.Message, LoggingType.Exception);
			}

			// An empty solid, or a failed geometry read, yields an empty geometry node and never
			// null.
			if (null == surfaces || 0 == surfaces.Length)
				return SceneManager.CreateGeometryNode();

			// Check the given material list.
			if (null == materials || 0 >= materials.Count)
			{
				// With no materials given, a single base material is used and every face maps to
				// index 0.
				materials = new MaterialList();
				materials.Add(SceneManager.CreateBaseMaterial());
			}

			int numMaterialsUsed = 0;

			// There is one node slot per material. Only the slots that faces actually use are
			// created, and numMaterialsUsed counts them.
			IGeometryNode[] nodes = new IGeometryNode[materials.Count];

			// Create GeometryNodes for every myMaterial used in body
			foreach (Face face in surfaces)
			{
				int materialIndex = face.SurfaceNb;
				// A material ID outside the list falls back to material 0, so every face lands in
				// some node.
				if (materialIndex < 0 || materialIndex >= materials.Count)
					materialIndex = 0;

				if (null == nodes[materialIndex])
				{
					nodes[materialIndex] = SceneManager.CreateGeometryNode();
					nodes[materialIndex].Material = materials[materialIndex];
					nodes[materialIndex].SolidMaterialIndex = materialIndex;
					numMaterialsUsed++;
				}
			}

			// Without an inverse texture matrix, u/v come straight from the engine. With one, they
			// are computed per face from the face orientation.
			if (null != inverseTextureMatrix)
			{
				Matrix34 textureTransform = Matrix34.Invert(inverseTextureMatrix);

				foreach (Face face in surfaces)
				{
					// Faces without loops, or whose outer loop has fewer than 3 vertices, are
					// skipped and add nothing to any node.
					if (null == face.loops || 1 > face.loops.Length ||
						3 > face.loops[0].vertexCount)
						continue;

					int materialIndex = face.SurfaceNb;
					if (materialIndex < 0 || materialIndex >= materials.Count)
						materialIndex = 0;

					Matrix34 t1 = textureMatrix(face, textureTransform);

					Loop contour = face.loops[0];
					// Array.Reverse works in place on the arrays returned by GetGeometry. Together
					// with the negated normals, this turns the engine's face winding into the
					// order the scene nodes use.
					Array.Reverse(contour.vertices);
					foreach (Vertex loop in contour.vertices)
					{
						if (null != t1)
						{
							Vector2 uv = t1.MultPointUV(loop.x, loop.y, loop.z);
							nodes[materialIndex].AddVertex(loop.x,			loop.y,			loop.z,
														  -loop.nx,			-loop.ny,		-loop.nz,
														   uv.x,			uv.y);
						}
						else
						{
							nodes[materialIndex].AddVertex(loop.x,			loop.y,			loop.z,
														  -loop.nx,			-loop.ny,		-loop.nz,
														   loop.u,			loop.v);
						}
					}
					if (1 < face.loopCount)
						for (int j = 1; j < face.loopCount; ++j)
						{
							Loop hole = face.loops[j];
							Array.Reverse(hole.vertices);
							foreach (Vertex loop in hole.vertices)
							{
								if (null != t1)
								{
									Vector2 uv = t1.MultPointUV(loop.x, loop.y, loop.z);
									// Hole indices are zero-based per face, so loop j becomes hole
									// j-1. Loop 0 is always the outer contour.
									nodes[materialIndex].AddHoleVertex(j - 1,	loop.x,		 loop.y,	  loop.z,
																			   -loop.nx,	-loop.ny,	 -loop.nz,
																				uv.x     ,	uv.y);
								}
								else
								{
									nodes[materialIndex].AddHoleVertex(j - 1,	loop.x,		 loop.y,	  loop.z,
																			   -loop.nx,	-loop.ny,	 -loop.nz,
																				loop.u,		loop.v);
								}
							}
						}
					nodes[materialIndex].AddFace();
				
				}
			}
			else
			{
				foreach (Face face in surfaces)
				{
					if (null == face.loops || 1 > face.loops.Length ||
						3 > face.loops[0].vertexCount)
						continue;

					int materialIndex = face.SurfaceNb;
					if (materialIndex < 0 || materialIndex >= materials.Count)
						materialIndex = 0;

					if (1 == face.loopCount)
					{
						Array.Reverse(face.loops[0].vertices);
						foreach (Vertex loop in face.loops[0].vertices)
						{
							nodes[materialIndex].AddVertex(loop.x,			loop.y,			loop.z,
														  -loop.nx,			-loop.ny,		-loop.nz,
														   loop.u,			loop.v);
						}
					}
					else
					{
						Loop contour = face.loops[0];
						Array.Reverse(contour.vertices);
						foreach (Vertex loop in contour.vertices)
							nodes[materialIndex].AddVertex(loop.x, loop.y, loop.z, -loop.nx, -loop.ny, -loop.nz, loop.u, loop.v);
						for (int j = 1; j < face.loopCount; ++j)
						{
							Loop hole = face.loops[j];
							Array.Reverse(hole.vertices);
							foreach (Vertex loop in hole.vertices)
								nodes[materialIndex].AddHoleVertex(j - 1, loop.x, loop.y, loop.z, -loop.nx, -loop.ny, -loop.nz, loop.u, loop.v);
						}
					}
					nodes[materialIndex].AddFace();
				}
			}
			
			ISceneNode scene = null;

			// With exactly one material in use, the node itself is returned with no group around
			// it. Two or more materials get a group node.
			if (1 == numMaterialsUsed)
			{
				for (int i = 0; i < materials.Count; ++i)
				{
					if (null != nodes[i])
					{
						scene = nodes[i];
						break;
					}
				}
			}
			else
			{
				scene = SceneManager.CreateGroupNode();
				for (int i = 0; i < materials.Count; ++i)
				{
					if (null != nodes[i])
						scene.AddChild(nodes[i]);
				}
			}

			// The scene node carries this solid's Tag by reference.
			if (null != scene)
				scene.Tag = tag;

			return scene;
		}
		/// <summary>
		/// Returns the material ID of the solid's surfaces.
		/// </summary>
		/// <returns></returns>
		public int GetMaterialID()
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			try
			{
				return Adapter.GetSurfaceNb(solid);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "SetMaterialID", ex.Message, LoggingType.Exception);
			}
			// -1 signals an engine failure.
			return -1;
		}
		/// <summary>
		/// Set all surfaces in solid into the given material ID.
		/// </summary>
		/// <returns></returns>
		public void SetMaterialID(int materialID)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			try
			{
				Adapter.SetSurfaceNb(solid, materialID);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "SetMaterialID", ex.Message, LoggingType.Exception);
			}
		}

		/// <summary>
		/// Evaluates and return the volume of the solid.
		/// </summary>
		/// <returns>volume of this solid</returns>
		public double Volume()
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			// 0 is returned when the engine fails, and it cannot be told apart from an empty
			// solid.
			double result = 0;
			try
			{
				result = Adapter.Volume(solid);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Volume", ex.Message, LoggingType.Exception);
			}
			return result;
		}
		/// <summary>
		/// Evaluates and return the surface of the solid.
		/// </summary>
		/// <returns>Surface of this solid</returns>
		public double Area()
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			double result = 0;
			try
			{
				result = Adapter.Area(solid);
			}
			catch (Exception ex)
			{
				Logging.Log(this, "Area", ex.Message, LoggingType.Exception);
			}
			return result;
		}

		/// <summary>
		/// Validate given solid's direction.
		/// Find surfaces along the same plane and extrude it.
		/// </summary>
		/// <param name="parentSolid">validator</param>
		/// <returns>True if there is a surface match</returns>
		public bool ValidateDifferenceSolid(Solid parentSolid)
		{
			return ValidateDifferenceSolid(parentSolid, offset);
		}
		/// <summary>
		/// Validate given solid's direction.
		/// Find surfaces along the same plane and extrude it.
		/// </summary>
		/// <param name="parentSolid">parent solid as a validator</param>
		/// <param name="extrudeFaces">extruding thickness</param>
		/// <returns>True if there is a surface match</returns>
		public bool ValidateDifferenceSolid(Solid parentSolid, double extrudeFaces)
		{
			if (null == parentSolid)
				return false;

			Poly3ExList fp					= parentSolid.FacesPolys();
			Poly3ExList childPolys			= FacesPolys();
			SolidCollList cuttings			= new SolidCollList();
			foreach (Poly3Ex child in childPolys)
			{
				Poly3 poly					= child.Contours[0];
				Plane childPlane			= new Plane(poly);

				foreach (Poly3Ex parent in fp)
				{
					Plane parentPlane		= new Plane(parent.Contours[0]);

					// A child face lying in the same plane as one of the parent's faces is
					// extruded along its own normal by extrudeFaces (0.01 by default). Only the
					// first matching parent face is used per child face.
					if (childPlane.EqualsEx(parentPlane, 1e-05))
					{
						Solid block = new Solid();

						poly.RemoveUnnecessaryPoints();
						block.Sweep(poly, childPlane.Normal * extrudeFaces);

						cuttings.Add(block);
						break;
					}
				}
			}

			if (cuttings.Count > 0)
			{
				// The extrusions are united into this solid, so the solid changes whenever true is
				// returned.
				foreach (Solid cutting in cuttings)
					Union(cutting);

				return true;
			}

			return false;
		}
		/// <summary>
		/// This is INTERNAL routine for chopping primitive solid from a very complex solid item.
		/// It's not validated yet and not fully deployed.
		/// </summary>
		public SolidCollList Dissect(DissectionSettings settings)
		{
			// A disabled dissection returns a single deep copy, so the caller always owns every
			// solid in the list.
			if (!settings.Enabled)
				return new SolidCollList(1) { (Solid)this.Clone() };

			return DissectSolid(this, settings, new DissectionData(true));
		}
		#endregion
		#region Internal Methods
		internal Face[] GetFaces()
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			Face[] surfaces = null;
			try
			{
				surfaces = Adapter.GetGeometry(solid);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}

			return surfaces;
		}
		/// <summary>
		/// Converts an external face into a polygon with contour and holes.
		/// </summary>
		/// <param name="face">The external face.</param>
		/// <returns>The polygon or null if the face has no valid contour.</returns>
		internal static Poly3Ex ExConversion(Face face)
		{
			Poly3Ex polyEx = new Poly3Ex();

			if (1 == face.loopCount)
			{
				Array.Reverse(face.loops[0].vertices);
				Poly3 poly = new Poly3();
				foreach (Vertex loop in face.loops[0].vertices)
					poly.Points.Add(new Vector3(loop.x, loop.y, loop.z));

				poly.Closed = true;
				if (poly.IsValid)
					polyEx.AddContour(poly);
			}
			else
			{
				Loop loop1 = face.loops[0];
				Array.Reverse(loop1.vertices);
				Poly3 poly = new Poly3();
				foreach (Vertex loop in loop1.vertices)
					poly.Points.Add(new Vector3(loop.x, loop.y, loop.z));

				poly.Closed = true;
				if (poly.IsValid)
				{
					polyEx.AddContour(poly);

					for (int j = 1; j < face.loopCount; j++)
					{
						Loop loop2 = face.loops[j];
						Array.Reverse(loop2.vertices);
						poly = new Poly3();
						foreach (Vertex loop in loop2.vertices)
							poly.Points.Add(new Vector3(loop.x, loop.y, loop.z));

						poly.Closed = true;
						if (poly.IsValid)
							polyEx.AddHole(poly);
					}
				}
				else
				{
					Loop loop = face.loops[1];
					Array.Reverse(loop.vertices);
					poly = new Poly3();
					foreach (Vertex vertPoint in loop.vertices)
						poly.Points.Add(new Vector3(vertPoint.x, vertPoint.y, vertPoint.z));

					poly.Closed = true;
					if (poly.IsValid)
						polyEx.AddContour(poly);
				}
			}

			// Returns null when no valid contour was found. Callers skip such faces.
			if (0 < polyEx.ContourCount)
				return polyEx;

			return null;
		}
		#endregion
		#region Private Methods
		/// <summary>
		/// The plane passes through op1 with a unit normal pointing from op1 to op2. It closes an
		/// open path at its start.
		/// </summary>
		private static Plane CreateBisectionPlane(Vector3 op1, Vector3 op2)
		{
			Vector3 norm  = op2 - op1;
			norm.Normalize();

			return new Plane(norm, op1);
		}
		/// <summary>
		/// The plane passes through op2. Its normal runs from the point one unit from op2 towards
		/// op1 to the point one unit from op2 towards op3. Example: op1=(0,0,0), op2=(10,0,0),
		/// op3=(10,10,0) give the points (9,0,0) and (10,1,0), so the normal is (1,1,0)/√2 and the
		/// plane cuts the corner at 45 degrees.
		/// </summary>
		private static Plane CreateBisectionPlane(Vector3 op1, Vector3 op2, Vector3 op3)
		{
			/*	Create the plane with the point <op2> and the normal, which is dependent
				on op1 and op3 as follows:
				We define two lines (vector moves each step from op2 to op1 and from op2 to
				op3), which intersect in the point <op2>.
				Two lines (internal and external angle bisectors) are created (at right angle
				to each other) and divide the angle with two equal angles. Both bers are
				the normal vectors of any plane, which is created by a parallel movement.
			*/
			Line3  l1 = new Line3(op2, op1); 
			Line3  l2 = new Line3(op2, op3); 
			Vector3 p = l1.CreateCollinearPoint(1.0);
			Vector3 norm  = l2.CreateCollinearPoint(1.0) - p;
			norm.Normalize();

			return new Plane(norm, op2);
		}
		/// <summary>
		/// Internal use only. The dissection data block sends important dissection instructions through the
		/// recursion; the user has no access to configure how the specific parts and children are chopped.
		/// </summary>
		private struct DissectionData
		{
			public bool OptimizeLocation;
			public int RecursionDepth;
			public bool SwapXY;

			public DissectionData(bool optimizeLocation)
			{
				this.OptimizeLocation	= optimizeLocation;
				this.RecursionDepth		= 0;
				this.SwapXY				= false;
			}
			/// <summary>
			/// A child level never relocates again except at depth 2. It inherits SwapXY and is one
			/// level deeper.
			/// </summary>
			public DissectionData(DissectionData source)
			{
				this.OptimizeLocation	= false;
				this.RecursionDepth		= source.RecursionDepth + 1;
				this.SwapXY				= source.SwapXY;
			}
			public override string ToString()
			{
				return String.Format("OptimizeLocation({0}) ; RecursionDepth({1}) ; SwapXY({2})",
					this.OptimizeLocation, this.RecursionDepth, this.SwapXY);
			}
		}
		/// <summary>
		/// Backup process for the solid operation. There is no guarantee that the Union(),
		/// Intersection() and Merge() external solids are the same as the 'this' instance solid
		/// and source solid. That means TRUSTING THE upper layer would cause the FATAL problem.
		/// Therefore administrative process -role province- is required.
		/// 
		/// Method Restore() should make the old solid same as the new solid reference.
		/// </summary>
		private struct SolidOperationBackup
		{
			public IntPtr Operand1;
			public IntPtr Operand2;

			/// <summary>
			/// Backup previous solid into two different containers
			/// </summary>
			public SolidOperationBackup(IntPtr solid1, IntPtr solid2)
			{
				if (GlobalConfig.BackupSolids)
				{
					Operand1 = Adapter.CopySolid(solid1);
					Operand2 = Adapter.CopySolid(solid2);
				}
				else
				{
					Operand1 = IntPtr.Zero;
					Operand2 = IntPtr.Zero;
				}
			}
			/// <summary>
			/// Swaps rather than copies. The handles the failed operation left behind end up in the
			/// backup fields, where Dispose frees them. A slot left at zero means backups are off,
			/// and that operand keeps whatever state the engine left it in.
			/// </summary>
			public void Restore(ref IntPtr solid1, ref IntPtr solid2)
			{
				IntPtr temp;
				if (Operand1 != IntPtr.Zero)
				{
					temp	= solid1;
					solid1	= Operand1;
					Operand1	= temp;
				}

				if (Operand2 != IntPtr.Zero)
				{
					temp	= solid2;
					solid2	= Operand2;
					Operand2	= temp;
				}
			}
			/// <summary>
			/// Frees the backup copies on success, or the failed handles swapped in by Restore.
			/// Callers run this in a finally block so no copy outlives the operation.
			/// </summary>
			public void Dispose()
			{
				try
				{
					if (Operand1 != IntPtr.Zero)
						Adapter.DisposeSolid(ref Operand1);

					if (Operand2 != IntPtr.Zero)
						Adapter.DisposeSolid(ref Operand2);
				}
				catch (Exception ex)
				{
					Logging.Log(this, ex);
				}
			}
		}
		/// <summary>
		/// Caches a solid's face polygons, bounds and primitive type. Each face's Tag holds its
		/// plane, and that plane's Tag holds the inverted normal, so matching opposite faces costs
		/// no recomputation.
		/// </summary>
		private class PrimitiveInfo
		{
			public readonly Poly3ExList FacesPolys;
			public readonly BBox3 Bounds;
			public readonly SolidGeometryType GeometryType;

			public PrimitiveInfo(Solid solid)
			{
				this.FacesPolys		= solid.FacesPolys();
				this.Bounds			= FacesPolys.GetBBox();

				foreach (Poly3Ex facePoly in FacesPolys)
				{
					Plane tag	= facePoly.GetPolygonPlane();
					tag.Tag		= tag.Normal.Inverted();
					facePoly.Tag		= tag; 
				}

				this.GeometryType	= solid.IsPrimitveAndGetType(FacesPolys);
			}
			/// <summary>
			/// some auxmethods for taged FacePolys
			/// </summary>
			public static Vector3 FacePolyNormal(Poly3Ex facePoly)
			{
				if (null != facePoly)
				{
					Plane plane = facePoly.Tag as Plane;
					if (null != plane)
						return plane.Normal;
				}

				return null;
			}
			public static Vector3 FacePolyNormalInverted(Poly3Ex facePoly)
			{
				if (null != facePoly)
				{
					Plane plane = facePoly.Tag as Plane;
					if (null != plane)
							return plane.Tag as Vector3;
				}

				return null;
			}
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Evaluates the outer most surface normal and returns the texture matrix of the face.
		/// </summary>
		/// <param name="face">target surface of this solid</param>
		/// <param name="textureTransform">the inverted matrix of T^-1</param>
		/// <returns>The texture matrix of the face or null</returns>
		private Matrix34 textureMatrix(Face face, Matrix34 textureTransform)
		{
			try
			{
				Vector3 normal = null;
				Loop loop = face.loops[0];
				// Takes the first three consecutive vertices that are not collinear. A cross
				// product shorter than 1e-8 counts as degenerate, and the search moves one vertex
				// on.
				for (int i = 0, top = (loop.vertexCount - 2); i < top && normal == null; ++i)
				{
					int next2 = i + 2;
					if (next2 >= loop.vertexCount)
						next2 = 0;
					Vertex vi = loop.vertices[i];
					Vertex vm = loop.vertices[i + 1];
					Vertex vj = loop.vertices[next2];
					Vector3 l1 = new Vector3(vm.x - vi.x, vm.y - vi.y, vm.z - vi.z);
					Vector3 l2 = new Vector3(vj.x - vm.x, vj.y - vm.y, vj.z - vm.z);
					normal = Vector3.Normalize(Vector3.CrossProduct(l1, l2));
					if (normal.Length < 0.00000001)
						normal = null;
				}

				// Faces whose vertices are all collinear get no texture matrix, and
				// VisualizationObject then uses the engine's own u/v.
				if (normal == null)
					return null;

				Vector3 projected = new Vector3(normal);
				if (inverseTextureMatrix != null)
					projected = inverseTextureMatrix.MultNormalNotNormalize(normal);

				Matrix34 t1 = new Matrix34();
				// denom is the horizontal length of the face normal in texture space. Example:
				// projected (0, 3, 4) gives denom 3, v4 5, v5 -0.6 and v6 0.8. The Z rotation
				// turns the normal's horizontal part onto a fixed axis, and the X rotation then
				// tilts it by the vertical angle.
				double denom = Math.Sqrt(projected.x * projected.x + projected.y * projected.y);
				if (denom > 0.00000001)
				{
					double v4 = Math.Sqrt(denom * denom + projected.z * projected.z);
					double v5 = -denom / v4;
					double v6 = projected.z / v4;
					double v1 = -projected.x / denom;
					Matrix34 m = Matrix34.RotationZ(projected.y / denom, v1);
					t1 *= m;
					m = Matrix34.RotationX(v6, v5);
					t1 *= m;
				}
				else
				{
					Vector3 proj = textureTransform.MultNormalNotNormalize(new Vector3(0, 0, 1));
					Vector3 zero = new Vector3();
					double sp = Vector3.GetLambdaPlumb(zero, proj, normal);
					int quadFactor = 1;
					if (sp < 0)
						quadFactor += 1;
					if (projected.z < 0)
						quadFactor += 1;
					if (quadFactor % 2 != 0)
					{
						Matrix34 m = Matrix34.RotationX(-1, 0);
						t1 *= m;
					}
				}

				// Prefixes the solid's inverse texture matrix, so u/v follow the solid's texture
				// frame and not world axes.
				if (inverseTextureMatrix != null)
					return inverseTextureMatrix * t1;

				return t1;
			}
			catch
			{
				return null;
			}
		}
		private SolidGeometryType IsPrimitveAndGetType(Poly3ExList facesPolys)
		{
			if (IntPtr.Zero == solid)
				throw new InvalidSolidException("External solid is null.");

			// Empty or broken solids count as complex, so dissection never stops on them as if
			// they were primitives.
			if (!IsComputable)
				return SolidGeometryType.Complex;

			try
			{
				if (null == facesPolys)
					facesPolys = FacesPolys();

				// More than 7 faces is never one of the primitive types, so the loops below are
				// skipped.
				if (facesPolys.Count > 7)
					return SolidGeometryType.Complex;

				int quadropicFaces = 0;
				Poly3 bottomFace = null;
				Vector3List normals = new Vector3List(facesPolys.Count);

				foreach (Poly3Ex poly in facesPolys)
				{
					// PrimitiveInfo stores each face's plane in its Tag, which saves computing the
					// plane again. Untagged faces compute it here.
					Plane plane = poly.Tag as Plane;
					if (null == plane)
						plane = poly.GetPolygonPlane();

					normals.Add(plane.Normal);
					// quadropicFaces counts faces whose outer contour has exactly 3 points, that
					// is triangles.
					if (3 == poly.Contours[0].PointCount)
						quadropicFaces++;

					// Only a face whose normal is -Z counts as the bottom. Pyramid and tetrahedron
					// detection therefore require a flat base facing down.
					if (plane.Normal.NearEqual(Vector3.negativeUnitZ))
						bottomFace = poly.Contours[0];
				}
				// normalOpsposide counts faces that have at least one other face with the opposite
				// normal. Example: a box has 6 such faces and a triangular prism 2, its triangle
				// ends.
				int normalOpsposide = 0;
				foreach (Vector3 src in normals)
				{
					foreach (Vector3 target in normals)
					{
						if (!ReferenceEquals(src, target) && src.NearEqual(target.Inverted()))
						{
							normalOpsposide++;
							break;
						}
					}
				}

				if (5 == facesPolys.Count && normalOpsposide == 2 && quadropicFaces == 2)
					return SolidGeometryType.TriangularPrism;
				else if (6 == facesPolys.Count && normalOpsposide == 6)
					return SolidGeometryType.RectangularPrism;
				else if (5 == facesPolys.Count && quadropicFaces == 4 && null != bottomFace && bottomFace.IsRectangle)
					return SolidGeometryType.Pyramid;
				else if (7 == facesPolys.Count && quadropicFaces == 4 && null != bottomFace && bottomFace.IsRectangle)
					return SolidGeometryType.NegativePyramid;
				else if (4 == facesPolys.Count && quadropicFaces == 4 && null != bottomFace)
					return SolidGeometryType.Tetrahedron;
			}
			catch (Exception ex)
			{
				Logging.Log(this, "IsPrimitve", ex.Message, LoggingType.Exception);
			}

			return SolidGeometryType.Complex;
		}
		#endregion

		#region Static Private Methods
		private static SolidCollList DissectSolid(Solid solid, DissectionSettings set, DissectionData dat)
		{
			SolidCollList result = new SolidCollList();

			if (solid.IsPrimitve)
			{
				result.Add((Solid)solid.Clone());
				return result;
			}

			// Pieces below MinDissectionVolume are not dissected further. The null result makes
			// the caller keep the piece as it is.
			if (solid.Volume() < set.MinDissectionVolume)
			{
				Logging.Log(null, "Solid.DissectSolid", "Aborted dissection of a solid at the minimum volume.", LoggingType.Warning);
				return null;
			}

			// Recursion is capped at depth 100. Like the minimum volume check above, this returns
			// null, and the caller keeps the undissected piece.
			if (dat.RecursionDepth > 100)
			{
				Logging.Log(null, "Solid.DissectSolid", "Aborted dissection of a solid at recursion limit of 100!", LoggingType.Warning);
				return null;
			}

			Poly3ExList facesPolys = solid.FacesPolys();
		
			// Collect the bottom faces
			Poly3ExList bottomPolys = new Poly3ExList();
			foreach (Poly3Ex face in facesPolys)
			{
				if (face.GetPolygonPlane().Normal.NearEqual(Vector3.negativeUnitZ))
					bottomPolys.Add(face);
			}

			// With no face pointing down there is no base to align to, and an empty list is
			// returned.
			if (0 == bottomPolys.Count)
			{
				Logging.Log(null, "Solid.DissectSolid", "This kind of solid is currently not supported.", LoggingType.Warning);
				return result;
			}

			Poly3Ex bottomPoly;
			if (bottomPolys.Count > 1)
				bottomPoly = bottomPolys.GetLargestPoly();
			else
				bottomPoly = bottomPolys[0];

			double rotationAngle			= 0.0;
			Vector3 translationVectorStart	= new Vector3();
			Vector3 translationVectorEnd	= new Vector3();

			// Moves the solid into a local frame. The origin goes to p1 of a right-angle edge of
			// the largest bottom face (or its longest edge), the edge is turned onto the x axis,
			// and the bounding box minimum is shifted to zero. This way the axis-aligned cutting
			// planes follow the solid's own edges. The same happens at depth 2 to realign pieces
			// after two levels.
			if (dat.OptimizeLocation || 2 == dat.RecursionDepth)
			{
				Line3 edge = bottomPoly.Contours[0].GetRightAngleEdge();
				if (null == edge)
					edge = bottomPoly.Contours[0].GetLongestEdge();

				translationVectorStart.CopyValuesFrom(edge.p1);
				rotationAngle = -edge.Angle;

				facesPolys.Translate(-translationVectorStart);
				facesPolys.Rotate(Vector3.zeroVector, Vector3.unitZ, -rotationAngle);

				BBox3 bounds1 = facesPolys.GetBBox();
				translationVectorEnd.CopyValuesFrom(bounds1.min);
				facesPolys.Translate(-translationVectorEnd);
			}

			DoubleList xPlanes = new DoubleList();
			DoubleList yPlanes = new DoubleList();
			DoubleList zPlanes = new DoubleList();
			foreach (Poly3Ex face in facesPolys)
			{
				foreach (Poly3 contour in face.Contours)
				{
					contour.Points.RemoveColinearPoints(contour.Closed);
					foreach (Vector3 point in contour.Points)
					{
						xPlanes.Add(point.x);
						yPlanes.Add(point.y);
						zPlanes.Add(point.z);
					}
				}
			}

			// Candidate cutting positions are every distinct vertex coordinate per axis, merged
			// within SplitMarkTolerance.
			xPlanes.RemoveDuplicates(set.SplitMarkTolerance);
			yPlanes.RemoveDuplicates(set.SplitMarkTolerance);
			zPlanes.RemoveDuplicates(set.SplitMarkTolerance);

			xPlanes.Sort();
			yPlanes.Sort();
			zPlanes.Sort();

			// The smallest and largest value are the bounding box faces, and cutting there would
			// produce nothing, so only interior positions stay. Example: x {0, 2, 5} becomes {2}.
			if (xPlanes.Count > 1)
			{
				xPlanes.RemoveAt(xPlanes.Count - 1);
				xPlanes.RemoveAt(0);
			}

			if (yPlanes.Count > 1)
			{
				yPlanes.RemoveAt(yPlanes.Count - 1);
				yPlanes.RemoveAt(0);
			}

			if (zPlanes.Count > 1)
			{
				zPlanes.RemoveAt(zPlanes.Count - 1);
				zPlanes.RemoveAt(0);
			}

			// Break if solid remains unchanged

			bool ignoreMutation = false;
			// With no interior planes on any axis, the solid cannot be cut further, and any
			// non-primitive piece is kept without recursing.
			if (0 == xPlanes.Count && 0 == yPlanes.Count && 0 == zPlanes.Count)
				ignoreMutation = true;

			// The working copy is moved into the same local frame as the face polygons, using the
			// same order of steps as for the polygons above.
			result.Add((Solid)solid.Clone());
			result.Translate(-translationVectorStart);
			result.Rotate(Vector3.zeroVector, Vector3.unitZ, -rotationAngle);
			result.Translate(-translationVectorEnd);

			SolidCollList chopped;
			// The axis with more cutting positions is cut first, unless SwapXY forces Y first.
			// This makes the first pass produce more, smaller pieces.
			if (dat.SwapXY || yPlanes.Count > xPlanes.Count)
			{
				SolidCollList firstCut = new SolidCollList();
				if (yPlanes.Count > 0)
				{
					ChopSolidsAlongAxis(result, yPlanes, Util.AxisType.Y, firstCut);
					result.ClearAndDispose();
				}
				else
				{
					firstCut.AddRange(result);
					result.Clear();
				}

				SolidCollList secondCut = new SolidCollList();
				if (xPlanes.Count > 0)
				{
					ChopSolidsAlongAxis(firstCut, xPlanes, Util.AxisType.X, secondCut);
					firstCut.ClearAndDispose();
				}
				else
				{
					secondCut.AddRange(firstCut);
					firstCut.Clear();
				}

				chopped = secondCut;
			}
			else
			{
				SolidCollList firstCut = new SolidCollList();
				if (xPlanes.Count > 0)
				{
					ChopSolidsAlongAxis(result, xPlanes, Util.AxisType.X, firstCut);
					result.ClearAndDispose();
				}
				else
				{
					firstCut.AddRange(result);
					result.Clear();
				}

				SolidCollList secondCut = new SolidCollList();
				if (yPlanes.Count > 0)
				{
					ChopSolidsAlongAxis(firstCut, yPlanes, Util.AxisType.Y, secondCut);
					firstCut.ClearAndDispose();
				}
				else
				{
					secondCut.AddRange(firstCut);
					firstCut.Clear();
				}

				chopped = secondCut;
			}

			SolidCollList zCut = new SolidCollList();
			if (zPlanes.Count > 0)
			{
				ChopSolidsAlongAxis(chopped, zPlanes, Util.AxisType.Z, zCut);
				chopped.ClearAndDispose();
			}
			else
			{
				zCut.AddRange(chopped);
				chopped.Clear();
			}

			foreach (Solid potential in zCut)
			{
				// If the replacement object is primitve insert it into solid
				// otherwise try to dissect it again
				if (potential.IsPrimitve)
				{
					result.Add(potential);
				}
				else
				{
					// If the cut produced only one non-primitive piece, the next level is retried
					// once with the other X/Y order. If that is also exhausted, recursion stops so
					// the same piece is not cut forever.
					if (1 == zCut.Count)
					{
						if (!dat.SwapXY)
							dat.SwapXY = true;
						else
							ignoreMutation = true;
					}

					SolidCollList newList = null;
					if(!ignoreMutation)
						newList = DissectSolid(potential, set, new DissectionData(dat));

					if (null != newList && newList.Count > 0)
						result.AddRange(newList);
					else
						result.Add(potential);
				}
			}
			// Clear, not ClearAndDispose. The pieces in zCut now live in result.
			zCut.Clear();

			// Optimize result
			OptimizeDissectionResult(result, set);

			// Undoes the local frame in reverse order: translation to the box minimum, then
			// rotation, then the move to the edge start.
			result.Translate(translationVectorEnd);
			result.Rotate(Vector3.zeroVector, Vector3.unitZ, rotationAngle);
			result.Translate(translationVectorStart);


			return result;
		}
		private static void OptimizeDissectionResult(SolidCollList result, DissectionSettings set)
		{
			// Larger results are left unmerged, because each pass compares every pair of pieces.
			if (result.Count > set.OptimzationMaxElements)
				return;

			// PrimitiveInfo is kept in the private tag field and replaces any tag the piece had.
			foreach (Solid s in result)
				s.tag = new PrimitiveInfo(s);

			int counter = 0;
			bool optimized;
			// Each pass merges at most one pair. Passes repeat until none merges or
			// OptimzationMaxIterations is reached.
			do
			{
				optimized = OptimizeDissectionPrimitives(result);
				counter++;
			}
			while (optimized && counter < set.OptimzationMaxIterations);

			if (counter >= set.OptimzationMaxIterations)
				Logging.Log(null, "OptimizePrimitives", "Exceeded iteration limit.", LoggingType.Warning);
		}
		private static bool OptimizeDissectionPrimitives(SolidCollList solids)
		{
			SolidCollList blocks = null;
			SolidCollList fillingOnTop = null;
			SolidCollList fillingAtBottom = null;

			foreach (Solid child in solids)
			{
				PrimitiveInfo childInfo = child.tag as PrimitiveInfo;
				if (null != childInfo)
				{
					// Only prisms are merged. A candidate must be of the same type and share a
					// face with this piece, with the same points and opposite normals.
					if (SolidGeometryType.TriangularPrism == childInfo.GeometryType ||
						SolidGeometryType.RectangularPrism == childInfo.GeometryType)
					{
						// Find accommodations
						foreach (Solid candidate in solids)
						{
							if (child == candidate)
								continue;

							PrimitiveInfo candidateInfo = candidate.tag as PrimitiveInfo;
							if (null == candidateInfo)
								continue;

							if (childInfo.GeometryType != candidateInfo.GeometryType)
								continue;

							bool foundSomething = false;
							foreach (Poly3Ex childPoly in childInfo.FacesPolys)
							{
								foreach (Poly3Ex candidatePoly in candidateInfo.FacesPolys)
								{
									if (!PrimitiveInfo.FacePolyNormal(childPoly).NearEqual(PrimitiveInfo.FacePolyNormalInverted(candidatePoly)))
										continue;
									if (!childPoly.Contours[0].AllPointsEqual(candidatePoly.Contours[0], true))
										continue;

									// A partner starting at the same bottom height is listed as
									// filling on top. Any other partner is listed as filling at
									// the bottom, and both lists are then tried in that order.
									if (Util.NearEqual(childInfo.Bounds.min.z, candidateInfo.Bounds.min.z))
									{
										if (null == fillingOnTop)
											fillingOnTop = new SolidCollList();

										fillingOnTop.Add(candidate);
										foundSomething = true;
									}
									else
									{
										if (null == fillingAtBottom)
											fillingAtBottom = new SolidCollList();

										fillingAtBottom.Add(candidate);
										foundSomething = true;
									}

									if (foundSomething)
										break;
								}

								if (foundSomething)
									break;
							}
						}

						SolidCollList finalList = null;

						if (null != fillingOnTop && null != fillingAtBottom)
						{
							fillingOnTop.AddRange(fillingAtBottom);
							finalList = fillingOnTop;
						}
						else if (null != fillingOnTop)
							finalList = fillingOnTop;
						else if (null != fillingAtBottom)
							finalList = fillingAtBottom;

						// Performe optimization
						if (null != finalList)
						{
							foreach (Solid candidate in finalList)
							{
								// The static Union works on copies, so both pieces stay intact
								// when the merge is rejected.
								Solid testSolid = Solid.Union(child, candidate);
								if (!testSolid.IsComputable)
								{
									testSolid.Dispose();
									continue;
								}

								Solid.OptimizeSolid(ref testSolid);
								PrimitiveInfo testSolidStuff = new PrimitiveInfo(testSolid);

								// The merge is kept only if the union, after coplanar faces are
								// joined, is still a primitive of the same type. Otherwise the
								// union is discarded.
								if (testSolidStuff.GeometryType != childInfo.GeometryType)
								{
									testSolid.Dispose();
									continue;
								}

								// The united solid is a primitive of the same type
								testSolid.tag = testSolidStuff;
								blocks = new SolidCollList(3);
								blocks.Add(child);
								blocks.Add(candidate);
								blocks.Add(testSolid);
								break;
							}
						}

						if (null != blocks)
							break;
					}
				}
			}

			// Exchange solids
			if (null != blocks && 3 == blocks.Count)
			{
				if (null != blocks[0])
				{
					blocks[0].Dispose();
					solids.Remove(blocks[0]);
				}

				if (null != blocks[1])
				{
					blocks[1].Dispose();
					solids.Remove(blocks[1]);
				}

				if (null != blocks[2])
					solids.Add(blocks[2]);

				return true;
			}

			return false;
		}
		/// <summary>
		/// Finds two faces with equal normals that share an edge, joins their outlines into one
		/// polygon, and rebuilds the solid from that and the other faces. The solid is replaced
		/// only when the rebuilt one is computable.
		/// </summary>
		private static void OptimizeSolid(ref Solid solid)
		{
			Solid.PrimitiveInfo solidInfo = new Solid.PrimitiveInfo(solid);

			Poly3ExList toDelete = null;
			Poly3List optimizedOutline = null;

			// Find partner polygons
			foreach (Poly3Ex childPoly in solidInfo.FacesPolys)
			{
				foreach (Poly3Ex candidatePoly in solidInfo.FacesPolys)
				{
					if (childPoly == candidatePoly)
						continue;

					if (!PrimitiveInfo.FacePolyNormal(childPoly).NearEqual(PrimitiveInfo.FacePolyNormal(candidatePoly)))
						continue;

					if (null != toDelete && toDelete.Contains(candidatePoly))
						continue;

					Line3List childLines = childPoly.Contours[0].GetEdges();
					Line3List candidateLines = candidatePoly.Contours[0].GetEdges();

					Line3 sameEdge = null;
					foreach (Line3 childEdge in childLines)
					{
						foreach (Line3 candidateEdge in candidateLines)
						{
							if (childEdge.NearEqual(candidateEdge, true))
							{
								sameEdge = childEdge;
								break;
							}
						}

						if (null != sameEdge)
							break;
					}

					if (null != sameEdge)
					{
						Poly3 newEdge = new Poly3();
						newEdge.Closed = true;

						int child1 = childPoly.Contours[0].Points.IndexOf(sameEdge.p1, true);
						int child2 = childPoly.Contours[0].Points.IndexOf(sameEdge.p2, true);
						int candi1 = candidatePoly.Contours[0].Points.IndexOf(sameEdge.p1, true);
						int candi2 = candidatePoly.Contours[0].Points.IndexOf(sameEdge.p2, true);

						// Each outline is appended starting at the shared edge's later point in
						// its own winding. An edge from the last point back to index 0 counts as
						// wrapping.
						if (child1 > child2 || (0 == child1 && child2 == childPoly.Contours[0].Points.Count - 1))
							newEdge.Points.AddRange(childPoly.Contours[0].Points, child1);
						else
							newEdge.Points.AddRange(childPoly.Contours[0].Points, child2);

						if (candi1 > candi2 || (0 == candi1 && candi2 == candidatePoly.Contours[0].Points.Count - 1))
							newEdge.Points.AddRange(candidatePoly.Contours[0].Points, candi1);
						else
							newEdge.Points.AddRange(candidatePoly.Contours[0].Points, candi2);

						newEdge.RemoveUnnecessaryPoints();
						Plane candPlane = newEdge.GetPolygonPlane();
						bool IsGoodNormal = false;

						// The joined outline must face the same way as the original face. If it
						// faces the other way it is reverted, and if it matches neither the pair
						// is not joined.
						if (candPlane.Normal.NearEqual(Solid.PrimitiveInfo.FacePolyNormal(childPoly)))
							IsGoodNormal = true;
						else if (candPlane.Normal.NearEqual(Solid.PrimitiveInfo.FacePolyNormalInverted(childPoly)))
						{
							newEdge.Revert();
							IsGoodNormal = true;
						}

						if (IsGoodNormal)
						{
							if (null == optimizedOutline)
								optimizedOutline = new Poly3List();

							optimizedOutline.Add(newEdge);

							if (null == toDelete)
								toDelete = new Poly3ExList();

							toDelete.Add(childPoly);
							toDelete.Add(candidatePoly);
							break;
						}
					}
				}
			}

			if (null != toDelete && null != optimizedOutline)
			{
				foreach (Poly3Ex facePoly in solidInfo.FacesPolys)
				{
					if (!toDelete.Contains(facePoly))
					{
						Poly3 temp = facePoly.Contours[0];
						temp.Points.RemoveColinearPoints(temp.Closed);
						optimizedOutline.Add(temp);
					}
				}

				// The rebuilt solid gets material 0 on all faces.
				Solid temp2 = new Solid();
				temp2.Construct(optimizedOutline);

				if (!temp2.IsComputable)
					return;

				solid.Dispose();
				solid = temp2;
			}
		}
		private static void ChopSolidsAlongAxis(SolidCollList solids, DoubleList planes, Util.AxisType axis, SolidCollList container)
		{
			if (null == solids || 0 == solids.Count)
				return;

			if (null == planes || 0 == planes.Count)
				return;

			if (null == container) 
				return;

			// Create planes
			List<Plane> cuttingPlanes = new List<Plane>(planes.Count);
			foreach (double i in planes)
			{
				Plane temp = null;
				switch (axis)
				{
					case Util.AxisType.X:	temp = new Plane(Vector3.unitX, i);		break;
					case Util.AxisType.Y:	temp = new Plane(Vector3.unitY, i);		break;
					case Util.AxisType.Z:	temp = new Plane(Vector3.unitZ, i);		break;
				}

				if (temp != null) cuttingPlanes.Add(temp);
			}

			// Prune in first takt
			foreach (Solid source in solids)
			{
				Solid source2 = (Solid)source.Clone();
				bool lastBlockFound = true;
				double solidVolumeStart = source2.Volume();

				for (int i = 0; i < cuttingPlanes.Count; i++)
				{
					Plane currPlane = cuttingPlanes[i];

					Solid p1 = new Solid();
					Solid p2 = new Solid();
					Solid temp = new Solid(source2);

					// Material -1 is passed for the cut faces.
					temp.Split(currPlane, p1, p2, -1);
					temp.Dispose();

					double p1Volume = p1.Volume();
					double p2Volume = p2.Volume();

					// A split is accepted only if the two halves' volumes add up to the starting
					// volume. A rejected split leaves the piece whole, and at the last plane the
					// uncut piece goes to the container.
					if ((p1.IsEmpty && p2.IsEmpty) ||
						!Util.NearEqual(solidVolumeStart, p1Volume + p2Volume))
					{
						p1.Dispose();
						p2.Dispose();

						if (i == cuttingPlanes.Count - 1)
						{
							lastBlockFound = false;
							container.Add(source2);
						}
					}
					else
					{
						if (!p2.IsEmpty)
							container.Add(p2);
						else
							p2.Dispose();

						if (i == cuttingPlanes.Count - 1)
						{
							if (!p1.IsEmpty)
								container.Add(p1);
							else
								p1.Dispose();
						}
						else
						{
							if (!p1.IsEmpty)
							{
								source2.Dispose();
								source2 = (Solid)p1.Clone();
							}
							else
							{
								p1.Dispose();
								// An empty continuing half means nothing lies beyond this plane,
								// so the later planes are skipped.
								break;
							}
						}
					}
				}

				// When source2 was handed to the container it must not be disposed here.
				if (lastBlockFound)
					source2.Dispose();
			}
		}
		#endregion
	}
}
