/*
 * Represents a steel girder element whose geometry is a single NC beam node. The positioning
 * constructor computes two axis points from the global matrix at 0 and at axisLen, looks up the
 * cross-section polygon for the properties' series and size, and creates the beam node under the
 * root of a new NcTree. Width and height come from the typed BaseSteelGirderProperties, and
 * ChangeCrossSection refreshes them from the section polygon's bounding box.
 * ConstructSolidGeometry clears the old solids, then either adopts externally supplied result
 * solids or re-derives the section, writes material and size parameters onto the node and lets the
 * tree generate the solids. Notifications from joints can add a reference or reinsert clipped
 * elements into the view managers.
 */
using System;
using Brivelin.CyMath;
using System.Runtime.Serialization;

using Brivelin.CyGUI.Base;

using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

using Brivelin.CyCore;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Solids;

using Brivelin.CyAEC.Elements;

using Brivelin.CyUtil;

using FenviVan.MelvaTix.SteelWork;

namespace FenviVan.MelvaTix.Elements.Beams {

	/// <summary>
	/// Steel girder element whose section size is kept in BaseSteelGirderProperties and whose
	/// solids are generated from the Bough node's tree.
	/// </summary>
	[Serializable]
	public class BaseSteelGirder : AECNcNodeElement  {

		#region constructors

		/// <summary>Initializes a new instance of the BaseSteelGirder class</summary>
		/// <param name="doc">The Document of the BaseSteelGirder</param>
		/// <param name="properties">The properties of the BaseSteelGirder</param>
		public BaseSteelGirder(Document doc, BaseSteelGirderProperties properties)
			: base(doc, properties, true) {
		}

		/// <summary>Initializes a new instance of the BaseSteelGirder class</summary>
		/// <param name="doc">The Document of the BaseSteelGirder</param>
		/// <param name="globalMatrix">Global position of the BaseSteelGirder</param>
		/// <param name="axisLen">The length of the axis</param>
		/// <param name="properties">The properties of the BaseSteelGirder</param>
		public BaseSteelGirder(Document doc, Matrix34 globalMatrix, double axisLen, BaseSteelGirderProperties properties)
			: base(doc, properties, true) {

			// Both axis points are handed to the beam node; for example, axisLen 4.0 gives the
			// points computed from the matrix at 0 and at 4.0.
			Vector3List pout = new Vector3List();
			pout.Add(globalMatrix.MultPointX(0));
			pout.Add(globalMatrix.MultPointX(axisLen));

			NcTree nctBeam = new NcTree();
			// The value 6 is passed through to the section builder. Only the first polygon of the
			// returned list is used as the beam's cross-section.
			Poly2List plList = SectionalGirder.CreateSectionalPoly(properties.Series, properties.Size, 6);
			// A null list means no section was produced for this series and size, so construction
			// stops before any node is created.
			if (plList == null) {
				throw new BaseArgumentNullException("Steelseries was not found!");
			}
			// Bough holds the created beam node. Later steps reach its tree through GetParentTree.
			Bough = nctBeam.Root.CreateBeamNode(true, properties.Name, globalMatrix, axisLen, pout, plList[0], 1);
		}

		/// <summary>The copy constructor</summary>
		public BaseSteelGirder(BaseSteelGirder src)
			: base(src) {
		}

		#endregion

		#region properties

		/// <summary>
		/// Finds the properties object of this type in objectProps and returns null if there is
		/// none.
		/// </summary>
		public BaseSteelGirderProperties SteelProperties {
			get {
				return objectProps.GetTypedObject(typeof(BaseSteelGirderProperties)) as BaseSteelGirderProperties;
			}
		}

		public override eBeamDrawingType BeamDrawingType {
			get { return eBeamDrawingType.eBaseSteelGirder; }
		}

		/// <summary>
		/// Kept in step with the current section by ChangeCrossSection, which stores the polygon's
		/// bounding-box height and width.
		/// </summary>
		public override double CrossSectionHeight {
			get { return SteelProperties.Height; }
		}

		public override double CrossSectionWidth {
			get { return SteelProperties.Width; }
		}

		public override Transform3D TextureTransform {
			get { return SteelProperties.TextureTransform; }
		}

		#endregion

		#region serialization
		public BaseSteelGirder(SerializationInfo info, StreamingContext context)
			: base(info, context) {
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
		}
		#endregion

		/// <summary>
		/// A modification is allowed when it contains at least one of the select,
		/// visibility-enabling, reference or protect flags. Any other combination returns false.
		/// </summary>
		public override bool IsMutableBy(Modifications modification) {

			if (FlagSet.AnyFlagsSet(modification, Modifications.Select)) return true;

			if (FlagSet.AnyFlagsSet(modification, Modifications.EnabledVisibility)) return true;

			if (FlagSet.AnyFlagsSet(modification, Modifications.Reference)) return true;

			if (FlagSet.AnyFlagsSet(modification, Modifications.Protect)) return true;

			return false;
		}


		#region notification of observed objects
		protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs) {

			// Set only when view-manager updates were switched off here, so the finally block
			// re-enables them only in that case.
			bool disabled = false;

			try {
				// IMPORTANT! use AECElement's implementation first
				base.OnBaseObjectNotification(eventArgs);


				// Only notifications sent by joints are handled beyond the base call.
				BaseNcJoint iJoint = eventArgs.Sender as BaseNcJoint;

				if (iJoint != null)	{

					switch (eventArgs.Description) {
						case BaseObjectEventDescription.ReferenceInserted:
						case BaseObjectEventDescription.ReferenceRemoved:
						case BaseObjectEventDescription.ClipZoneChanged:
						case BaseObjectEventDescription.SubJointChanged:
							break;

						case BaseObjectEventDescription.DetailsChanged:
							// A change of joint details registers this girder again as referencing
							// the joint.
							AddReferenceTo(iJoint);
							break;

						case BaseObjectEventDescription.Moved:
						case BaseObjectEventDescription.MovedHandleOnly:

							//Disable ViewMen - Refresh
							disabled = Document.DisableAllViewMans(ViewManEnableToggleFlags.Update);

							// Each element that the joint clips is removed from and reinserted
							// into the view managers, so its display follows the moved joint.
							foreach (AECElement element in iJoint.GetJointedElements()) {
								if (iJoint.OnClipElement(element)) {
									Document.ViewManRemove(element, true);
									Document.ViewManInsert(element, true);
								}
							}
							break;
					}
				}
				// Any exception during handling is swallowed, and the finally block still restores
				// the view managers.
				return;
			}
			catch { return; }
			finally { if (disabled) Document.EnableAllViewMans(true); }
		}
		#endregion

		#region createSolidGeometry

		public override void OnReconstructSolidGeometry() {
			base.OnReconstructSolidGeometry();
			this.ConstructSolidGeometry();
		}

		/// <summary>
		/// Builds the section polygon again from series and size, stores its bounding-box width and
		/// height, and replaces the cross-section of the first solid when that solid is a
		/// SolidPolyAlongSpline. Failures such as a missing section or an empty solid list are only
		/// logged as warnings.
		/// </summary>
		public void ChangeCrossSection() {
			try {
				SolidPolyAlongSpline part = Bough.Solids[0] as SolidPolyAlongSpline;
				if (part != null) {
					Poly2List pol_list = SectionalGirder.CreateSectionalPoly(SteelProperties.Series, SteelProperties.Size, 6);
					BBox2 polBBox = pol_list[0].GetBBox();
					SteelProperties.Width = polBBox.Width;
					SteelProperties.Height = polBBox.Height;
					part.SetCrossPolyKoords(pol_list[0]);
				}
			}
			catch (Exception ex) {
				Logging.Log(this, ex.StackTrace, LoggingType.Warning);
			}
		}

		
		public override bool ApplyDataToObject(CyDialogData data, CyDialogChangeEventArgs eventArgs) {
			return base.ApplyDataToObject(data, eventArgs);
		}
		public override bool ApplyDataToObject(System.Collections.IList dataObjects, CyDialogChangeEventArgs eventArgs) {
			return base.ApplyDataToObject(dataObjects, eventArgs);
		}

		public override void ConstructSolidGeometry() {

			try {
				if (visualizationObject != null) this.DisposeVisualizationObject(false);

				// delete all solids
				base.ClearSolidGeometry();

				AECProperties aecProps = this.GetAECProperties;
				if (aecProps == null)
					return;

				// -1 is used as the material index when no material is defined.
				int materialIndex = -1;
				if (aecProps.Materials.Count > 0)
					materialIndex = aecProps.Materials[0].VisuMaterialIndex;

				// External result solids replace the generated geometry entirely, so no tree
				// solids are built in that case.
				if (mExternResultObjs != null) {

					foreach (SolidObj result in mExternResultObjs) {

						Brivelin.CySolid.Solid solid = result.mCySolid;
						solids.Add(solid);
					}
					return;
				}

				double len = this.SteelProperties.Bough.Parameter.FindDouble("LX");

				// When the node has no tree, a new tree is created and the node is attached under
				// its root, so that CreateSolids has a tree to work on.
				NcTree tree = this.Bough.GetParentTree() as NcTree;
				if (tree == null) {
					tree = new NcTree();
					this.Bough = tree.Root.AddClient(this.Bough);
				}

				// Runs before WY and HZ are written, so both parameters carry the freshly computed
				// section size.
				ChangeCrossSection();

				//Set Parameter
				NcBaseObj beam = (NcBaseObj)this.Bough;
				beam.MaterialID = materialIndex;
				beam.Parameter.Set(new NcPara("WY", this.CrossSectionWidth));
				beam.Parameter.Set(new NcPara("HZ", this.CrossSectionHeight));

				SolidObjCollection arSolids = tree.CreateSolids(null);
				if (arSolids != null) {
					foreach (SolidObj solid in arSolids) {
						Brivelin.CySolid.Solid nwpSolid = solid.mCySolid;
						// The texture matrix of each solid is the inverse of that solid's
						// placement matrix.
						nwpSolid.TextureMatrixInverted = Matrix34.Invert(solid.mMatrix);
						solids.Add(nwpSolid);
					}
				}
			}
			catch (Exception ex) {
				Logging.Log(this, ex.StackTrace, LoggingType.Warning);
			}
		}
		#endregion

		/// <summary>The Clone method</summary>
		/// <remarks>Create true independent copy of this object</remarks>
		public override object Clone() {
			// Clone gives the copy a new GUID. CloneUndo does not assign one.
			return new BaseSteelGirder(this) { objectGuid = Guid.NewGuid() };
		}

		public override object CloneUndo() {
			return new BaseSteelGirder(this);
		}

		public override string GetTypeName(TypeNameCase nameCase) {

			switch (nameCase) {
				case TypeNameCase.Multi:
					return ResourceHelper.GetString("strSteelGirders");
				default:
					return ResourceHelper.GetString("strSteelGirder");
			}
		}
	}
}
