#region File Description

/// 
///  													File: HoleToolUtil.cs
///  
///  					System: Constructional Parts
///  		


#endregion File Description


namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	using System;
	using CyAEC.Elements;
	using CyAEC.Elements.Openings;
	using CyCore;
	using CyMath;
	using CyMath.Geo2D;
	using CyMath.Geo3D;
	using System.Collections;
	using CyCore.Collections;
	using CyUtil;
	using System.Collections.Generic;


	#region HoleToolUtil

	/// <summary>
	/// <b> Utility class used by hole tools. </b><p></p>
	/// </summary>
	public sealed class HoleToolUtil
	{
		#region Constructors

		/// <summary>
		/// Prevents a default instance of the <see cref="HoleToolUtil"/> class from being created.
		/// </summary>
		///
		HoleToolUtil ()
		{
		}

		#endregion Constructors



		#region Public Methods

		/// <summary>
		/// Returns the reference normal for the parametesr
		/// </summary>
		/// 
		/// <param name="holeType">
		/// Type of the hole.
		/// </param>
		/// <param name="insertionObject">
		/// The insertion object.
		/// </param>
		/// <param name="viewPlane">
		/// The view plane.
		/// </param>
		/// 
		/// <returns>
		/// The reference normal for the parameters.
		/// </returns>
		public static Vector3 RefNormal(HoleType holeType, BConstructionalElement insertionObject, Plane viewPlane)
		{
			// Ceiling holes always face +Z. For walls, the normal of the inner side is used,
			// flipped toward the viewer when a 2D view plane is given. Any other hole type yields
			// null.
			switch (holeType)
			{
				case HoleType.Ceiling:
					return Vector3.unitZ;

				case HoleType.Wall:
					BaseWall wallObject = insertionObject as BaseWall;

					if (wallObject != null)
					{
						Vector3 normal = wallObject.GetInnerWallSide().GetNormal();
						if (viewPlane != null)
						{
							Vector3 testPoint = viewPlane.GetPointInPlane ();
							testPoint += normal;
							// A point offset by the normal from the view plane is tested. If it
							// lands outside, the normal is inverted so the hole faces the side
							// being viewed.
							if (viewPlane.GetPlaneSide (testPoint) == CyMath.Util.PlaneSide.Out)
							{
								normal.Invert ();
							}
						}

						return normal;
					}
					else
					{
						// This fallback direction is used when the parent element is not a wall.
						return Vector3.negativeUnitY;
					}
			}

			return null;
		}


		/// <summary>
		/// Creates and insert a hole in to an AEC element.
		/// </summary>
		/// 
		/// <param name="doc">
		/// The document.
		/// </param>
		/// <param name="foil">
		/// The foil.
		/// </param>
		/// <param name="undoText">
		/// The undo text.
		/// </param>
		/// <param name="insertionParent">
		/// The insertion parent.
		/// </param>
		/// <param name="contour">
		/// The contour.
		/// </param>
		/// <param name="position">
		/// The insertion position.
		/// </param>
		/// <param name="propsList">
		/// Output properties of the created hole.
		/// </param>
		/// <param name="holeType">
		/// Type of the hole.
		/// </param>
		/// <param name="viewPlane">
		/// The view plane.
		/// </param>
		public static void CreateAndInsertHole (Document doc, BFoil foil, string undoText, AECElement insertionParent,
			BaseOpeningElementContour contour, Vector3 position, IList propsList, HoleType holeType, Plane viewPlane)
		{
			// View managers are suspended while the hierarchy changes. They are re-enabled only if
			// this call disabled them, which keeps nested callers consistent.
			bool disabled = doc.DisableAllViewMans((ViewManEnableToggleFlags.ToggledVisible | ViewManEnableToggleFlags.ToggleSelectable));
			try
			{
				Vector3 refNormal = RefNormal(holeType, insertionParent, viewPlane);

				if (holeType == HoleType.Wall)
				{
					BBox2 bbox2 = contour.GetBBox();
					BasePropertiesCollList baseProps = propsList as BasePropertiesCollList;
					if (baseProps != null)
					{
						BaseHoleProperties bhp = baseProps.GetTypedObject(typeof(BaseHoleProperties)) as BaseHoleProperties;
						if (bhp != null)
						{
							// Parapet height is the hole's bottom edge above the working plane.
							// Example: centre z 2.0, plane z 0, height 1.2 gives 2.0 - 0.6 = 1.4.
							// This writes into the shared property set.
							bhp.ParapetHeight = position.z - foil.WorkingPlane.PlanePoint.z - 0.5 * bbox2.Height;
						}
					}
				}

				Transform3D trans = new Transform3D();
				// Rotation is applied before the move, so the hole turns about its own centre and
				// then goes to its position.
				trans.RotateZ(BaseOpening.GetNormalRotationZ(refNormal));
				trans.Move(position);

				BaseHole newHole = new BaseHole(doc, insertionParent, contour, trans, refNormal, propsList,
					holeType, false);

				// The parent is removed from view management before the child is added and
				// re-inserted afterwards, so its visuals are rebuilt with the new opening.
				doc.ViewManRemove(insertionParent, true);
				insertionParent.AddChildElement(newHole, false);
				doc.Insert(newHole, foil, undoText);
				doc.ViewManInsert(insertionParent, true);
				newHole.AddOpeningToFloorAbove();
			}
			catch (Exception e)
			{
				// Failures are only logged. The finally block still restores the view managers.
				Logging.Log (null, e);
			}
			finally
			{
				if (disabled)
				{
					doc.EnableAllViewMans (true);
				}
			}
		}

		#endregion Public Methods
	}

	#endregion HoleToolUtil
}
