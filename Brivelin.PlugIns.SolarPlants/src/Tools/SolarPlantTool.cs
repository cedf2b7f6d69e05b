using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;

using Brivelin.CyGUI.Base;

using Brivelin.CyAEC;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.RoofPanels;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.Windows.Forms;

using Brivelin.CyVisu.Public;

using Brivelin.PlugIns.SolarPlants.Plants;
using Brivelin.PlugIns.SolarPlants.PartsList;
using Brivelin.PlugIns.SolarPlants.Physics;
using Brivelin.PlugIns.SolarPlants.Resources;

using IxreTia = FenviVan.MelvaTix.IxreTia;

namespace Brivelin.PlugIns.SolarPlants.Tools
{
	/// <summary>
	/// Tool that inserts a solar plant on a roof crease.
	/// </summary>
	public class SolarPlantTool : RoofElementTool, IFileBasedTool
	{
		#region private member attributes

		private BasePropertiesCollList properties= null;

		/// <summary>
		/// Update mode of the plant cursor.
		/// </summary>
		enum UpdateMode { Always, Once, Done }
		private UpdateMode cursorUpdateMode= UpdateMode.Always;

		private Vector3 currentPointE= null;
		private Vector3 fixedTargetPoint= null;
		#endregion

		#region constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="doc">Document it belongs to.</param>
		/// <param name="foil">Foil it belongs to.</param>
		public SolarPlantTool(Document doc, BFoil foil)
			: base(doc, foil, ResourceHelper.GetString("strSolarPanelPlural"), null, 0, 1)
		{
		}

		/// <summary>
		/// Initializes the tool.
		/// </summary>
		/// <param name="fileName">File name of the panel object.</param>
		public void Initialize(string fileName)
		{
			properties= CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseSolarPlant), PanelArrangementTypes.Default);

			BaseSolarPlantProperties plantProps= properties.GetTypedObject(typeof(BaseSolarPlantProperties)) as BaseSolarPlantProperties;
			BaseSolarPanelProperties panelProps= properties.GetTypedObject(typeof(BaseSolarPanelProperties)) as BaseSolarPanelProperties;
			RoofMountingProfileSystemProperties profileSystemProps= properties.GetTypedObject(typeof(RoofMountingProfileSystemProperties)) as RoofMountingProfileSystemProperties;
			if (plantProps == null || panelProps == null || profileSystemProps == null) {
				return;
			}

			//find a unique name for new plant (temporary object only)
			List<BaseSolarPlant> plantList= document.FindBaseObjectsByType<BaseSolarPlant>(false);
			string prefix= Guids.strOnRoofPlant;
			// The counter starts at count+1. Whenever a name is taken, it moves up and the scan
			// starts over with k=-1, so the name it ends on is used by no plant. For example, with
			// 2 plants named prefix3 and prefix4, it tries 3, then 4, and stops at prefix5.
			int i= plantList.Count + 1;
			for(int k = 0; k < plantList.Count; k++){
				if(plantList[k].PlantProps.ObjectName == prefix + i) {
					i++;
					k = -1;
				}
			}
			plantProps.ObjectName= prefix + i;

			// The properties are filled from panel and plant first; after that the pitch, rafter
			// distance, cladding and directions below override what this call set.
			profileSystemProps.UpdateProperties(panelProps, plantProps, true);
			profileSystemProps.RoofPitch= 40;
			profileSystemProps.RafterDistance= 0.75;
			// we only use glass modules and tile
			profileSystemProps.SystemSettings.RoofCladdingType= RoofCladdingType.Tile;
			profileSystemProps.ProfileDirection= MountingDirection.Horizontal;
			profileSystemProps.CrossProfileDirection= MountingDirection.None;

			// read panel file
			bool sizeUnknown= true;
			if (string.IsNullOrEmpty(fileName)) {
				fileName= panelProps.ObjectFile;
				// With no file given, the stored file is reused. Its size counts as unknown only
				// while width and height are still both 1, so a size the user entered is not
				// overwritten.
				sizeUnknown= panelProps.Width.NearEqual(1) && panelProps.Height.NearEqual(1);
			} else {
				// A file that was passed in replaces the stored one, and sizeUnknown stays true,
				// so its extents replace the size.
				panelProps.ObjectFile= fileName;
			}

			if (profileSystemProps.SystemSettings.Module != null && !string.IsNullOrEmpty(fileName) && System.IO.File.Exists(fileName)) {
				SolarPlantPartsListProperties partsListProps= properties.GetTypedObject(typeof(SolarPlantPartsListProperties)) as SolarPlantPartsListProperties;
				if (partsListProps == null) {
					partsListProps= new SolarPlantPartsListProperties(typeof(BaseSolarPlant), PanelArrangementTypes.Default);
					properties.Add(partsListProps);
				}

				CyDialogDefaultsEventArgs defaultsArgs= new CyDialogDefaultsEventArgs();
				defaultsArgs.ConfigCategory= GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.PartsList, partsListProps), true];
				partsListProps.ReadDefaults(defaultsArgs);
				// The module price comes from the parts-list defaults read from the configuration,
				// and is set only when the panel file exists.
				profileSystemProps.SystemSettings.Module.Price= partsListProps.ModulePrice;

				ISceneNode moduleScene= SceneManager.LoadSceneNode(fileName);
				if (moduleScene != null) {
					//get extends (size) from file
					Vector3 extends= moduleScene.GetWorldExtends();
					// Extents that are zero in x or z are ignored. Width takes x, height takes y
					// and depth takes z, each rounded to 4 decimals.
					if (sizeUnknown && extends != null && !extends.x.NearZero() && !extends.z.NearZero()) {
						panelProps.Width= extends.x.Round(4);
						panelProps.Height= extends.y.Round(4);
						panelProps.Depth= extends.z.Round(4);
					}
					//read additional params
					BaseRoofPanelContour panelContour= BaseRoofPanel.ReadRoofPanelChunkFromSceneNode(moduleScene);
					if(panelContour != null) {
						panelProps.PanelType= panelContour.PanelType;
						panelProps.PeakPower= panelContour.PeakPower;
						panelProps.PositionType= panelContour.PositionType;
					}
					panelProps.UpdateObjectFileInfoFromSceneNode(moduleScene);
					// The scene node is only used to read values and is released right after, even
					// when the size was not taken.
					SceneManager.DisposeSceneNode(moduleScene);
				}
			}
			BaseSolarPlant plant= new BaseSolarPlant(
				document,
				null,
				null,
				Vector3.zeroVector,
				properties,
				true);
			// The cursor plant does not check its crease itself; the clone inserted later turns
			// this back on.
			plant.AutoValidateRoofCrease= false;

			cursoringObject= plant;
			// Toggle offsets depend on the plant size, so they are built only after the cursoring
			// object has been set.
			UpdateToggleOffsets();

			cursor= new SolarPlantCursor(this);

			// Views are updated before the options control exists; UpdateCursor accepts a null
			// options control.
			CheckGrowingMode(false);
			optionsControl= new SolarPlantOptionsControl(this);
		}

		/// <summary>
		/// Gets the properties.
		/// </summary>
		public override BasePropertiesCollList Properties => properties;

		/// <summary>
		/// The cursor prefers to attach to this point, if it is set.
		/// It is set only during initial phase under roof creases.
		/// </summary>
		public override Vector3 FixedTargetPoint => fixedTargetPoint;
		#endregion

		#region tool run methods

		/// <summary>
		/// See <see cref="Tool.ModifyCursorOnReplace"/>.
		/// </summary>
		public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
		{
			if (viewMap != currentViewMap) {
				if (viewMap != null && viewMap is ViewMap3D) {
					UpdateCursor3D();
				}
			} else {
				UpdateCursor(viewMap);
			}
		}

		/// <summary>
		/// This is for moving panels!
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <param name="viewMap">ViewMap2D or ViewMap3D.</param>
		/// <returns>Result from the base class.</returns>
		public override Tool.Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			currentPointE= viewMap.DCtoWC(new Point(e.X, e.Y));
			BaseSolarPlant plant= cursoringObject as BaseSolarPlant;
			if (plant != null && plant.PlantArea != null) {
				// The area's bounding box and the mouse point are taken into the plant's local
				// frame, where x runs across the roof face and y runs up the slope.
				Matrix4 mat= plant.Transformation.InverseMatrix;
				// get roof object bounding box
				BBox3 bbox= plant.PlantArea.GetBBox();
				bbox.Transform(mat);
				BBox2 bbox2d= new BBox2(bbox.min.x, bbox.min.y, bbox.max.x, bbox.max.y);
				Vector3 tmpVec3= new Vector3(currentPointE);
				tmpVec3.Transform(mat);
				Vector2 vector2d= new Vector2(tmpVec3);
				// The start corner is the bounding box corner nearest the mouse: left when closer
				// to min x, top when closer to max y.
				bool hLeft= (bbox2d.min.x - vector2d.x).Abs() < (vector2d.x - bbox2d.max.x).Abs();
				bool vTop= (bbox2d.max.y - vector2d.y).Abs() < (vector2d.y - bbox2d.min.y).Abs();
				StartEdge oldStartEdge= plant.PlantProps.StartEdge;
				if (hLeft) {
					plant.PlantProps.StartEdge= vTop ? StartEdge.LeftTop : StartEdge.LeftBottom;
				} else {
					plant.PlantProps.StartEdge= vTop ? StartEdge.RightTop : StartEdge.RightBottom;
				}
				// Only in growing mode, and only when the corner actually changed, is the
				// visualization rebuilt, so the grid is not rebuilt on every move.
				if (plant.PlantProps.MaxModules && (oldStartEdge != plant.PlantProps.StartEdge)) {
					CheckGrowingMode(true);
				}
			}
			return base.OnMouseMove(sender, e, viewMap);
		}

		/// <summary>
		/// Called before entering a roof crease.
		/// </summary>
		protected override void OnEnteringRoofCrease()
		{
			base.OnEnteringRoofCrease();

			BaseSolarPlant plant= cursoringObject as BaseSolarPlant;
			if (plant == null) {
				return;
			}

			AECEnvironment env= AECManager.GetEnvironment(document);

			//only in growing mode (overlaps to AutoInitialize in BaseSolarPlant class)
			BaseSolarPlantProperties plantProps= plant.PlantProps;
			if (plantProps != null && plantProps.MaxModules) {
				// In growing mode the cursor is drawn once per crease and then frozen (Once then
				// Done), and it is pinned to the face center.
				cursorUpdateMode= UpdateMode.Once;
				Poly3 panel= InsertionRoofCreaseSurface;
				if (panel != null) {
					fixedTargetPoint= panel.GetCenter();
				} else {
					fixedTargetPoint= null;
				}
			}

			BaseRoofSolarPlantProperties plantExtendedProps= plant.ExtendedProps as BaseRoofSolarPlantProperties;
			if (plantExtendedProps != null) {
				// The roof pitch is stored in whole degrees, rounded from the crease's pitch in
				// radians.
				plantExtendedProps.RoofPitch= InsertionRoofCrease.Pitch.RadiansToDegrees().RoundToInt();
				//Trapez Cladding
				IxreTia.Crease creaseB= InsertionRoofCrease as IxreTia.Crease;
				if (creaseB != null && creaseB.ParentRoof != null) {
					IxreTia.Crease parentCreaseB= ((AECRoofElement)creaseB.ParentRoof).RoofProps.DefaultCrease as IxreTia.Crease;
					// Trapeze cladding is chosen from the parent roof's default crease, but the
					// ledge sizes come from this crease. The height offset is ledge height minus
					// cladding thickness.
					if (parentCreaseB != null && parentCreaseB.TrapezCladding.Create) {
						plantExtendedProps.SystemSettings.RoofCladdingType= RoofCladdingType.Trapeze;
						plantExtendedProps.OffsetZ= creaseB.TrapezCladding.LedgeHeight - ((AECRoofElement)creaseB.ParentRoof).RoofProps.CladdingProps.CladdingThickness;
						plantExtendedProps.SystemSettings.LedgeWidth= creaseB.TrapezCladding.SegmentWidth;
						plantExtendedProps.SystemSettings.ClearWidth= creaseB.TrapezCladding.SegmentWidth - creaseB.TrapezCladding.LedgeWidthTop;
					} else {
						plantExtendedProps.SystemSettings.RoofCladdingType= RoofCladdingType.Tile;
					}
				}
				plantExtendedProps.UpdateFlatRoofHeight(plant);
			}
			UpdateCursor3D();
		}

		/// <summary>
		/// Called after leaving a roof crease.
		/// </summary>
		/// <param name="lastInsertionRoofCrease">Crease that was left.</param>
		protected override void OnLeavingRoofCrease(RoofCrease lastInsertionRoofCrease)
		{
			if (!(cursoringObject is BaseSolarPlant)) {
				return;
			}
			// Leaving a crease unfreezes the cursor and drops the pinned point, before the base
			// class handles the leave.
			cursorUpdateMode= UpdateMode.Always;
			fixedTargetPoint= null;
			base.OnLeavingRoofCrease(lastInsertionRoofCrease);
		}

		/// <summary>
		/// See <see cref="DrawArea.UpdateCursor(IViewMapGeo)"/>.
		/// </summary>
		/// <param name="viewMap">ViewMap2D or ViewMap3D</param>
		protected override void UpdateCursor(IViewMapGeo viewMap)
		{
			SolarPlantCursor plantCursor= cursor as SolarPlantCursor;
			if (plantCursor == null) {	// cannot happen anyway
				return;
			}
			if (InsertionRoofCrease == null || !ValidPosition) {
				// no roof crease -> cursor=the global prohibition sign
				plantCursor.Lines3DClear();
				plantCursor.TypeOfCursor= CursorStandard.CursorType.Manual;
				if (InsertionRoofCrease != null) {
					// The stop sign is shown only when a crease is under the mouse but the
					// position is not valid; with no crease the normal cursor stays.
					FormCursor= Cursors.No;
				} else {
					FormCursor= Cursors.Default;
				}
				return;
			}
			FormCursor= Cursors.Default;
			BaseSolarPlant plant= cursoringObject as BaseSolarPlant;
			if (plant == null) {
				return;
			}

			// Done means the growing-mode cursor has already been drawn for this crease and stays
			// as it is until the crease is left.
			if (cursorUpdateMode == UpdateMode.Done) {
				return;
			}

			if (!plant.PlantProps.MaxModules) {
				UpdatePlantWidth(plant);
			}

			// The transformation is rebuilt from scratch each time: rotate first, then move, so
			// the offset is not rotated.
			plant.Transformation.Reset();
			plant.Transformation.RotateZ(plant.RefNormalRotationZ);
			plant.Transformation.Move(currentPoint + ToggleOffset);
			plant.UpdateSolarPlant(true, true, true, false);

			Poly3 plantArea= new Poly3(plant.PlantArea);
			Matrix4 mat= plant.GetFinalTransformation(plant.PanelProps, true, true);
			plantArea.Transform(mat.Inverse());

			Vector3 adjustedCursorPoint= new Vector3(currentPoint);
			adjustedCursorPoint.Transform(mat.Inverse());

			SolarPlantOptionsControl plantOptionsControl= optionsControl as SolarPlantOptionsControl;
			if(plantOptionsControl != null) {
				plantOptionsControl.InvokeUpdateDialog(true, false, false, true);
			}

			// The element outlines are cloned before they are rotated, so the plant's own geometry
			// is not changed.
			Poly3ExList cursorRep= new Poly3ExList(plant.ElementRep.Count);
			foreach (Poly3Ex poly in plant.ElementRep) {
				cursorRep.Add(poly.Clone() as Poly3Ex);
			}
			cursorRep.Rotate(Vector3.zeroVector, Vector3.unitX, plant.RefNormalRotationXY);
			cursorRep.Rotate(Vector3.zeroVector, Vector3.unitZ, plant.RefNormalRotationZ);

			plantCursor.TypeOfCursor= CursorStandard.CursorType.Standard;
			plantCursor.Lines3DClear();
			plantCursor.Lines3DAddPolys(cursorRep);
			if (cursorUpdateMode == UpdateMode.Once) {
				cursorUpdateMode= UpdateMode.Done;
			}
			// 2D views and null stop here; only a 3D view or no view at all goes on to refresh the
			// 3D cursor.
			if (viewMap != null && !(viewMap is ViewMap3D)) {
				return;
			}
			UpdateCursor3D();
		}

		/// <summary>
		/// Moves the current point into the plant area and shifts it by half the plant size.
		/// </summary>
		/// <param name="plant">SolarPlant in question.</param>
		private void UpdatePlantWidth(BaseSolarPlant plant)
		{
			Matrix4 mat= plant.GetFinalTransformation(plant.PanelProps, true, true);
			double plantWidth= plant.PlantProps.GetPlantWidth(plant.PanelProps, false);
			double plantHeight= plant.PlantProps.GetPlantHeight(plant.PanelProps, false);

			// check point in shape
			Poly3 plantArea= new Poly3(plant.PlantArea);
			// A point outside the area snaps to the nearest corner of the area (not the nearest
			// point on an edge); the first of equal distances wins.
			if (!plantArea.IsPointInside(currentPoint)) {
				// get nearest point from current to plant area
				double mindist= double.MaxValue;
				int n= 0;
				for (int i= 0; i < plantArea.Points.Count; i++) {
					double dist= plantArea.Points[i].GetDistanceTo(currentPoint);
					if (dist < mindist) {
						mindist= dist;
						n= i;
					}
				}
				currentPoint.CopyValuesFrom(plantArea.Points[n]);
			}
			// In the local frame the point moves by +half the width in x and -half the height in
			// y. For a 4 x 2 plant that is +2 and -1, and the result goes back to world space.
			currentPoint.Transform(mat.Inverse());
			currentPoint.x += (plantWidth / 2);
			currentPoint.y -= (plantHeight / 2);
			currentPoint.Transform(mat);
		}

		/// <summary>
		/// Updates the cursor in 3D.
		/// </summary>
		protected override void UpdateCursor3D()
		{
			cursor.Cursor3D = cursoringObject.GetVisualizationObject();
		}

		/// <summary>
		/// Updates the toggle offsets.
		/// No initial hoggle offset is needed for manual plants.
		/// </summary>
		protected override void UpdateToggleOffsets()
		{

			ResetToggleOffsets();
			BaseSolarPlant plant= cursoringObject as BaseSolarPlant;
			if (plant == null || plant.PlantProps.MaxModules) {
				return;
			}

			double plantWidth= plant.PlantProps.GetPlantWidth(plant.PanelProps, false);
			double plantHeight= plant.PlantProps.GetPlantHeight(plant.PanelProps, false);
			// Plants with zero width or height get no offsets. Otherwise the three offsets lead to
			// the other corners, with the height placed along z.
			if (plantWidth.NearZero() || plantHeight.NearZero()) {
				return;
			}
			toggleOffsets.Add(new Vector3(-plantWidth, 0.0, 0.0));
			toggleOffsets.Add(new Vector3(-plantWidth, 0.0, plantHeight));
			toggleOffsets.Add(new Vector3(0.0, 0.0, plantHeight));
		}
		#endregion

		#region event handling

		/// <summary>
		/// Called when the properties dialog (options box) has been changed.
		/// </summary>
		/// <param name="caseID">A number identifiying what has been done within the options box.</param>
		/// <param name="e">Event arguments of the dialog, especially the dialog result (OK or CANCEL).</param>
		public override void OnPropertiesChanged(int caseID, DialogEventArgs e)
		{
			base.OnPropertiesChanged(caseID, e);
			if (e.DialogResult == System.Windows.Forms.DialogResult.OK) {
				SolarPlantOptionsControl plantOptionsControl= optionsControl as SolarPlantOptionsControl;
				if(plantOptionsControl != null) {
					plantOptionsControl.InvokeUpdateDialog(true, true, false, true);
				}
			}
		}
		#endregion

		#region internal methods

		/// <summary>
		/// Switches growing/manual mode in dependancy of start point on the crease.
		/// Is numb while side effects are switched off.
		/// </summary>
		internal void CheckGrowingMode(bool recreatesVisualizationObject)
		{
			// While cursor updates are suppressed, no views are invalidated and the visualization
			// is not rebuilt.
			if (suppressCursorUpdates) {
				return;
			}

			// Invalidate everything
			UpdateAllViews(ViewUpdateReason.Standard);

			// Set new visualization object for current cursoring object
			if (recreatesVisualizationObject) {
				cursoringObject.CreateVisualizationObject();
				UpdateToggleOffsets();
			}

			// Update cursor
			UpdateCursor(null);
			UpdateCursor3D();

			// Update all views
			UpdateAllViews(ViewUpdateReason.Finished);
		}
		#endregion
		#region IDisposable Members

		/// <summary>
		/// See <see cref="Tool.Finish"/>.
		/// </summary>
		/// <returns>See <see cref="Tool.Finish"/>.</returns>
		public override Result Finish(bool aborted)
		{
			Result result= base.Finish(aborted);
			if (aborted) {
				// Abort always reports Aborted, whatever result the base class gave.
				return Result.Aborted;
			}
			return result;
		}
		#endregion

		#region IUndo Members

		/// <summary>
		/// Called when a click occurs. If the placement does not prove valid, the user is informed.
		/// </summary>
		/// <param name="point">Point where the click occured.</param>
		/// <returns>Resulting action.</returns>
		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);

			// Make sure the place to insert the panel is ok in every way (elements obstruction, distance to plane...)
			if (InsertionRoofCrease == null || !ValidPosition) {
				return Result.NotHit;
			}

			BaseSolarPlant plant= cursoringObject as BaseSolarPlant;
			if (plant == null) {
				return Result.Failed;
			}
			bool enabled= document.DisableAllViewMans(ViewManEnableToggleFlags.NotMultiView);
			try {
				// The limit is checked against CountX times CountY cells; a plant with zero
				// modules counts as NotHit, but the cleanup in finally still runs.
				document.CheckBaseObjectLimit(typeof(BaseSolarPlant), true, plant.PlantProps.CountX * plant.PlantProps.CountY);
				if (plant.PlantProps.GetNumberOfModules() == 0) {
					return Result.NotHit;
				}

				BaseRoofSolarPlantProperties properties= plant.ExtendedProps as BaseRoofSolarPlantProperties;
				if (properties != null && properties.CursorOffset != null) {
					// Only the inserted clone should keep the cursor's offset in x; y is reset to
					// 0 on the shared properties before they are cloned.
					properties.CursorOffset.y= 0;
				}

				// The roof is taken out of the views while the plant is added, and put back after
				// the undo entry is closed. If an exception is thrown before the undo entry is
				// opened, it is not put back.
				document.ViewManRemove(InsertionRoofCrease.ParentRoofElement, false);

				BaseSolarPlant inserting= cursoringObject.Clone() as BaseSolarPlant;
				if (inserting == null) {
					return Result.Failed;
				}
				inserting.SetInsertionParent(null);
				inserting.AutoValidateRoofCrease= true;
				if (!plant.PlantProps.MaxModules) {
					// This changes currentPoint, so it has to run before the clone is moved to
					// currentPoint plus the offset.
					UpdatePlantWidth(plant);
				}

				inserting.Transformation.Reset();
				inserting.Transformation.RotateZ(inserting.RefNormalRotationZ);
				inserting.Transformation.Move(currentPoint + ToggleOffset);
				InsertionRoofCrease.ParentRoofElement.AddChildElement(inserting, false);

				// Insertion is wrapped in one undo entry, so undo removes the whole plant in one
				// step.
				document.DocUndoManager.OpenEntry(UndoManager.UndoType.Single, undoText);
				try {
					document.Insert(inserting, InsertionRoofCrease.ParentRoofElement.Foil, undoText);
				} finally {
					document.DocUndoManager.CloseEntry();
					document.ViewManInsert(InsertionRoofCrease.ParentRoofElement, false);
				}
			} catch (BaseUserException ex) {
				// User exceptions are shown and any others are logged; either way the result is
				// Done and the views are turned back on if they were turned off.
				System.Windows.Forms.MessageBox.Show(ex.LocalizedUserMessage, undoText, MessageBoxButtons.OK, MessageBoxIcon.Error);
			} catch (Exception ex) {
				Logging.Log(this, ex);
			} finally {
				if (enabled) {
					document.EnableAllViewMans(true);
				}
			}
			return Result.Done;
		}
		#endregion
	}
}
