/*
 * Describes a straight prism whose polygonal cross-section lies in the local YZ plane and is swept
 * along X; it is also the base of the spline-swept variant. The section's vertices are held as two
 * parallel parameter collections, one for Y and one for Z. ComputeParameters evaluates them
 * against this object and its parent's parameters before CreatePolyYZ reads their values.
 * SetCrossPolyKoords replaces both collections from a 2D polygon.
 */
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyNcStruct.Solids
{
	[Serializable()]
	public class SolidPolyCrossSection : NcBaseSolid
	{
		/// <summary>
		/// Matched by position with mPolyZKoords: entry i of each gives vertex i's Y and Z.
		/// </summary>
		internal NcParaCollection mPolyYKoords = new NcParaCollection();
		internal NcParaCollection mPolyZKoords = new NcParaCollection();

		internal SolidPolyCrossSection(NcBaseNode parent) : base(parent)
		{
		}

		internal SolidPolyCrossSection(NcBaseNode parent, string name, string defLen, string defBeginLen, string defEndLen, NcParaCollection paraKoordsY, NcParaCollection paraKoordsZ) : base(parent)
		{
			mName = name;
			// Parameter order matters: index 0 is the length LX, and 1 and 2 are the extensions
			// ExB and ExE, which subclasses read by position.
			mParameter.SetCapacity(3);
			mParameter.Add(new NcPara("LX", 0, defLen));
			mParameter.Add(new NcPara("ExB", 0, defBeginLen));
			mParameter.Add(new NcPara("ExE", 0, defEndLen));
			mPolyYKoords = paraKoordsY.Clone();
			mPolyZKoords = paraKoordsZ.Clone();
		}

		// no-public-members
		protected SolidPolyCrossSection(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			mPolyYKoords = (NcParaCollection)info.GetValue("polyYKoords", typeof(NcParaCollection));
			mPolyZKoords = (NcParaCollection)info.GetValue("polyZKoords", typeof(NcParaCollection));
		} // no-public-members/

		// no-public-members
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("polyYKoords", mPolyYKoords);
			info.AddValue("polyZKoords", mPolyZKoords);
		} // no-public-members/

		public override NcBaseObj Clone(object parentObj)
		{
			SolidPolyCrossSection clone = new SolidPolyCrossSection(parentObj as NcBaseNode);
			clone.Copy(this);
			clone.mPolyYKoords = mPolyYKoords.Clone();
			clone.mPolyZKoords = mPolyZKoords.Clone();
			return clone;
		}

		/// <summary>
		/// Returns true if both object are equal with in the given tolerance.
		/// </summary>
		/// <param name="tolerance">   Linear accuracy in [m] used to check values for equality.</param>
		/// <returns>bool value.</returns>
		internal override bool IsEqual(NcBaseObj obj, double tolerance)
		{
			// The type is checked before the base comparison, so objects of other types are
			// rejected without consulting the base.
			SolidPolyCrossSection other = obj as SolidPolyCrossSection;
			if (other == null)
			{
				return false;
			}

			if (!base.IsEqual(obj, tolerance))
			{
				return false;
			}

			if (mPolyYKoords.Count != other.mPolyYKoords.Count)
			{
				return false;
			}

			for (int i = 0; i < mPolyYKoords.Count; i++)
			{
				// Coordinates are compared by the numeric value each parameter holds.
				if (Util.Abs(mPolyYKoords[i].mVal.dVal - other.mPolyYKoords[i].mVal.dVal) > tolerance)
				{
					return false;
				}
			}

			if (mPolyZKoords.Count != other.mPolyZKoords.Count)
			{
				return false;
			}

			for (int i = 0; i < mPolyZKoords.Count; i++)
			{
				if (Util.Abs(mPolyZKoords[i].mVal.dVal - other.mPolyZKoords[i].mVal.dVal) > tolerance)
				{
					return false;
				}
			}

			return true;
		}

		internal override bool ComputeParameters()
		{
			try
			{
				base.ComputeParameters();
				// If the parent is not an NcBaseObj, the coordinates are evaluated without parent
				// parameters.
				NcBaseObj parentObj = mParent as NcBaseObj;
				NcParaCollection parentParameter = null;
				if (parentObj != null)
				{
					parentParameter = parentObj.Parameter;
				}

				foreach (object paraY in mPolyYKoords)
				{
					(paraY as NcPara).ComputeValues(this, parentParameter);
				}

				foreach (object paraZ in mPolyZKoords)
				{
					(paraZ as NcPara).ComputeValues(this, parentParameter);
				}

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Pairs the i-th Y with the i-th Z value, taking the vertex count from the Y collection,
		/// and lifts each pair to (defaultX, y, z), so the polygon lies in the plane x = defaultX.
		/// </summary>
		public Brivelin.CyMath.Geo3D.Poly3 CreatePolyYZ(double defaultX)
		{
			Brivelin.CyMath.Geo2D.Poly2 poly2 = new Brivelin.CyMath.Geo2D.Poly2();
			for (int i = 0, count = mPolyYKoords.Count; i < count; i++)
			{
				poly2.Points.Add(new Brivelin.CyMath.Vector2(mPolyYKoords[i].mVal.dVal, mPolyZKoords[i].mVal.dVal));
			}

			poly2.Winding = Util.WindingRule.Positive;
			Brivelin.CyMath.Geo3D.Poly3 poly3 = new Brivelin.CyMath.Geo3D.Poly3();
			foreach (Brivelin.CyMath.Vector2 point in poly2.Points)
			{
				poly3.Points.Add(new Brivelin.CyMath.Vector3(defaultX, point.x, point.y));
			}

			return poly3;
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
				double length = Parameter[0].mVal.dVal;
				//  local poly
				Brivelin.CyMath.Geo3D.Poly3 crossPoly = CreatePolyYZ(-0.5 * length);
				Vector3 sweepVector = new Vector3(length, 0, 0);
				Brivelin.CySolid.Solid solid = new Brivelin.CySolid.Solid();
				solid.Sweep(crossPoly, sweepVector, mMatID, mMatID, mMatID);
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
		/// Polygons with fewer than three points are ignored and leave the current coordinates as
		/// they are. Otherwise each vertex i becomes parameters named y and z plus i, with the 2D x
		/// taken as Y and the 2D y as Z.
		/// </summary>
		public void SetCrossPolyKoords(Brivelin.CyMath.Geo2D.Poly2 polyCross)
		{
			if (polyCross.Points.Count < 3)
			{
				return;
			}

			NcParaCollection koordsY = new NcParaCollection();
			NcParaCollection koordsZ = new NcParaCollection();
			for (int i = 0; i < polyCross.Points.Count; i++)
			{
				string index = i.ToString();
				koordsY.Add(new NcPara("y" + index, polyCross.Points[i].x, null));
				koordsZ.Add(new NcPara("z" + index, polyCross.Points[i].y, null));
			}

			mPolyYKoords = koordsY;
			mPolyZKoords = koordsZ;
		}
	}
}
