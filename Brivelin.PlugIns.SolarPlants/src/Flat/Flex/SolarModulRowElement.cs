/*
 * Models one row of solar modules inside a parent solar area whose grid is a GridFlex, and keeps
 * the row's contour, 3D scene node and 2D replacement drawing in step with that grid. Rebuild
 * clips the grid's bounds for this row against the grid's local contour and stores the world-space
 * result in RowProps.Contour, then discards the scene node. GetVisualizationObject rebuilds the
 * node lazily, and RebuildVisuObject fills it with cloned module and tray nodes plus a parallel 2D
 * object list in replacement2D. Insert2DRep draws the contour, then either replacement2D or a mesh
 * projection, then the field labels. UpdateTree pushes the row-distance settings back into the
 * grid and the area's row properties, and PreparePageDialog pulls them from the grid before a
 * dialog opens.
 */
using ObjectFlags = Brivelin.CyCore.BaseObjectFlags;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization;
using System.Collections;
using System.Diagnostics;
using System.Text;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Helper;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.Graphics3D;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Base.Pages;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyAEC.Graphics2D.CoordinateSystem.Properties;
using Brivelin.CyVisu.Scene;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.SolarPlants.Resources;
using Brivelin.PlugIns.SolarPlants.Flat.FlatBase;
using Brivelin.PlugIns.SolarPlants.Flat.Interfaces;
using Brivelin.PlugIns.SolarPlants.Flat.Internals;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;
using Brivelin.PlugIns.SolarPlants.Flat.CoplanarFlatRoof;


namespace Brivelin.PlugIns.SolarPlants.Flat.Flex
{
	[Serializable]
	public class SolarModulRowElement : AECElement, ICustomTaskProvider, IAECTreeElement
	{
		#region Members
		/// <summary>
		/// Bit mask checked by IsMutableBy: a requested modification that shares any bit with this
		/// value is refused.
		/// </summary>
		private const int RowLockedModifications = 24575;
		[NonSerialized]
		public EventHandler RowRebuilded;
		/// <summary>
		/// Added to system indices in GetDisplaySystemIndex and passed to each field's
		/// GetDisplayText when labels are drawn, so numbering can continue from earlier rows or
		/// areas.
		/// </summary>
		protected int displaySystemIndexOffset = 0;
		protected int displaySystemSetIndexOffset = 0;
		/// <summary>
		/// Flat 2D copy of the module and tray symbols, already in world coordinates.
		/// RebuildVisuObject clears and refills it together with the scene node, and Insert2DRep
		/// prefers it over a mesh projection whenever it holds any objects.
		/// </summary>
		[NonSerialized]
		protected readonly V2DObjectList replacement2D = new V2DObjectList();
		#endregion

		#region Constructors
		/// <summary>
		/// The properties are attached only when not null, so RowProps stays null for an element
		/// built without them.
		/// </summary>
		public SolarModulRowElement(Document doc, SolarModulRowProperties props) : base(doc)
		{
			if (props != null)
			{
				objectProps.Add(props);
			}
            objectFlags |= ObjectFlags.ObjectNewBuild;
		}

		/// <summary>
		/// Copy constructor used by Clone and CloneUndo; all copying is left to the base class.
		/// </summary>
		public SolarModulRowElement(SolarModulRowElement source) : base(source)
		{
		}

		/// <summary>
		/// A deserialized element that carries no flags at all is marked as newly built, just as
		/// the first constructor does.
		/// </summary>
		public SolarModulRowElement(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (objectFlags == ObjectFlags.ObjectNoFlags)
			{
				objectFlags |= ObjectFlags.ObjectNewBuild;
			}
		}
		#endregion

		#region Overrides
		public override void FinalizeUpdate(bool initializeResult)
		{
			base.FinalizeUpdate(initializeResult);
			if (RowRebuilded != null)
			{
				RowRebuilded(this, null);
			}
		}

		/// <summary>
		/// Null arguments only rebuild the contour and drop the scene node. A page switch rebuilds
		/// the solid geometry and the scene node immediately, and OK updates the existing node;
		/// other reasons do nothing beyond the base handling.
		/// </summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);
			if (eventArgs == null || eventArgs.EventArgs == null)
			{
				Rebuild(false);
				return;
			}
			switch (eventArgs.EventArgs.Reason)
			{
				case DialogChangeReason.ChangeReasonSwitchPage:
					{
						this.ConstructSolidGeometry();
						visualizationObject = CreateVisualizationObject();
					}
					break;
				case DialogChangeReason.ChangeReasonOk:
					{
						UpdateVisualizationObject();
					}
					break;
			}
		}
        #endregion

        #region		Gui element

        /// <summary>
        /// Null when the parent is not a BaseSolarArea, and most methods then return early without
        /// drawing or rebuilding.
        /// </summary>
        public BaseSolarArea ParentAreaElement
        {
            get { return Parent as BaseSolarArea; }
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Placed one drawing priority above the area so the row draws over the area's own lines.
        /// </summary>
        public override void Insert2DRep(ViewMan2D viewMan)
		{
			BaseSolarArea areaElem = ParentAreaElement;
			if (areaElem == null)
			{
				return;
			}
			DrawingPriority = areaElem.DrawingPriority + 1;
			SolarAreaProperties areaProps = areaElem.Props;
			if (areaProps == null)
			{
				return; // finished
			}
			SolarModulRowProperties rowProps = RowProps;
			if (rowProps == null)
			{
				return; // finished
			}
			// Called before replacement2D is checked, because building the scene node is also what
			// fills replacement2D.
			ISceneNode visuObj = GetVisualizationObject();
            if (viewMan as ViewManTopView != null)
			{
				if (rowProps.Contour == null)
				{
					// A missing contour is computed on demand before the contour polygon is
					// inserted.
					Rebuild(false);
				}
                viewMan.InsertPoly3Ex(this, rowProps.Contour, areaProps.AreaLineProps, HatchFillProperties.Empty, V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Moveable | V2DObjectBehaviorFlags.Mutateable);
                // main elements
                if (replacement2D.Count > 0)
				{
                    viewMan.InsertV2DObjectList(this, replacement2D);
				}
				else if (visuObj != null && visuObj.ChildCount > 0)
				{
					// The inverse view transform lets the mesh object project the world-space
					// scene node into view coordinates.
					Matrix4 mInv = viewMan.Transform.Inverse();
                    V2DMeshObject v2DObj = new V2DMeshObject(
						visualizationObject,
						visualizationObject.GetWorldPosition(),
						mInv,
						BMeshObject.MeshLineProps,
                        V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Moveable | V2DObjectBehaviorFlags.Mutateable,
						viewMan.RepresentationFlags);
					
                    viewMan.InsertV2DObject(this, v2DObj);
				}
				Insert2DRepLabels(viewMan);
			}
            else if (viewMan as ViewManSection != null)
            {
                viewMan.InsertPoly3Ex(this, rowProps.Contour, areaProps.AreaLineProps, HatchFillProperties.Empty, V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Moveable | V2DObjectBehaviorFlags.Mutateable);
                if (visuObj != null && visuObj.ChildCount > 0)
				{
                    (viewMan as ViewManSection).InsertMeshObject(this, visualizationObject, BMeshObject.MeshLineProps, HatchFillProperties.Empty, V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Moveable | V2DObjectBehaviorFlags.Mutateable);
				}
			}
		}

		/// <summary>
		/// Selection and highlight state are copied to the node before insertion. Any exception is
		/// logged rather than passed on, so one failing row does not stop the rest of the 3D view.
		/// </summary>
		public override void Insert3DRep(ViewMan3D viewMan)
		{
			try
			{
				ISceneNode visuObj = GetVisualizationObject();
				if (visuObj != null)
				{
					visuObj.Selected = objectSelected;
					visuObj.Highlighted = objectHighlighted;
					viewMan.InsertVisualizationObject(this, visuObj);
				}
			}
			catch (Exception e)
			{
				Logging.Log(this, e);
			}
		}

		/// <summary>
		/// Uses only the first contour. A null view manager is treated like a top view, a section
		/// view converts the points into view coordinates, and any other view, or an empty contour,
		/// falls back to the base polygon.
		/// </summary>
		public override Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			SolarModulRowProperties rowProps = RowProps;
			if (rowProps != null && rowProps.Contour.ContourCount > 0)
			{
				if (viewMan == null || viewMan as ViewManTopView != null)
				{
					return new Poly2(rowProps.Contour[0], AxisType.Z);
				}
				else if (viewMan as ViewManSection != null)
				{
					return new Poly2(viewMan.WCtoViewManC(rowProps.Contour[0]), AxisType.Z);
				}
			}
			return base.GetPoly2D(viewMan);
		}

		public override bool IsMutableBy(Modifications modification)
		{
            if (FlagSet.AnyFlagsSet((int)modification, RowLockedModifications))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Scaling and mirroring are confined to the plane of the row contour, so these tools
		/// cannot tilt the row out of its roof plane.
		/// </summary>
		public override ToolConstraint GetMutationConstraint(Tool tool, Modifications modification)
		{
			SolarModulRowProperties rowProps = RowProps;
			if ((rowProps != null) && (FlagSet.AnyFlagsSet((int)modification, (int)(Modifications.Scale | Modifications.InvertX | Modifications.InvertY))))
			{
				return new ToolConstraintPlane(rowProps.Contour.GetPolygonPlane());
			}
			return base.GetMutationConstraint(tool, modification);
		}

		/// <summary>
		/// The clone gets a fresh GUID so it can be told apart from its source, whereas CloneUndo
		/// assigns none.
		/// </summary>
		public override object Clone()
		{
			return new SolarModulRowElement(this)
			{
				objectGuid = Guid.NewGuid()
			};
		}

		/// <summary>
		/// Inside a solar area and for any non-default reason, this row handles undo, update and
		/// update data, but tree rebuilds go to the parent area and the transformed-tree delegate
		/// is cleared. In every other case the base delegates are used.
		/// </summary>
		public override void InitDelegates(TreeMutationReason reason)
		{
			BaseSolarArea parent = this.FindParent(typeof(BaseSolarArea)) as BaseSolarArea;
			if (parent != null)
			{
				if (reason != default(TreeMutationReason))
				{
					Tree.SetUndoEntryDelegate = this;
					Tree.SetUpdateDelegates = this;
					Tree.SetRebuildDelegates = parent;
					Tree.SetTransformedTreeDelegate = null;
					Tree.SetGetUpdateDataDelegate = this;
				}
				else
				{
					base.InitDelegates(reason);
				}
			}
			else
			{
				base.InitDelegates(reason);
			}
		}

		/// <summary>
		/// Copies the row's common-distance choice into the grid and into the area's row
		/// properties, then raises the area's rebuild event. The grid always receives
		/// DistanceToNext, but the area's row properties receive it only while a common distance is
		/// used. The base update runs in finally, so it happens even when this sync throws and the
		/// exception is only logged.
		/// </summary>
		public override void UpdateTree(Document.UndoMode undoMode, object updateData, bool reactive, bool replace, bool sendEvents)
		{
			try
			{
				BaseSolarArea area = Parent as BaseSolarArea;
				if (area != null)
				{
					GridFlex grid = area.Props.Grid as GridFlex;
					if (grid != null)
					{
						grid.UseCommonRowDistance = RowProps.UseCommonRowDistance;
						grid.TheCommonRowDistance = RowProps.DistanceToNext;
					}
					SolarModulRowProperties nProps = area.RowProperties;
					if (nProps != null)
					{
						nProps.UseCommonRowDistance = RowProps.UseCommonRowDistance;
						if (RowProps.UseCommonRowDistance)
						{
							nProps.DistanceToNext = RowProps.DistanceToNext;
						}
					}
					if (area.AreaRebuilded != null)
					{
						area.AreaRebuilded(area, new EventArgs());
					}
				}
			}
			catch (Exception e)
			{
				Logging.Log(this, e.StackTrace, LoggingType.Error);
			}
			finally
			{
				base.UpdateTree(undoMode, updateData, reactive, replace, sendEvents);
			}
		}

		/// <summary>
		/// Empty hook; subclasses may override it to react to tree rebuilds.
		/// </summary>
		public virtual void RebuildTree(AECElement sender, object data)
		{
		}

		public override object CloneUndo()
		{
			return new SolarModulRowElement(this);
		}

		/// <summary>
		/// Any case other than plural or genitive returns the singular name.
		/// </summary>
		public override string GetTypeName(TypeNameCase nameCase)
		{
			switch (nameCase)
			{
				case TypeNameCase.Plural:
					return Strings.strSolarRowElementPlural;
				case TypeNameCase.Genitive:
					return Strings.strSolarRowElementGenitive;
				default:
					return Strings.strSolarRowElementSingular;
			}
		}

		/// <summary>
		/// Created lazily with the element's GUID and filled once. LockDispose is set on the node,
		/// and Rebuild disposes it through DisposeVisualizationObject so it is created afresh on
		/// the next call.
		/// </summary>
		public override ISceneNode GetVisualizationObject()
		{
			if (visualizationObject == null)
			{
				visualizationObject = SceneManager.CreateGroupNode();
				visualizationObject.GUID = objectGuid;
				RebuildVisuObject();
				visualizationObject.Selectable = true;
				visualizationObject.LockDispose = true;
			}
			return visualizationObject;
		}

		/// <summary>
		/// Runs the base reconstruction first, then recomputes the contour and drops the scene
		/// node.
		/// </summary>
		public override void OnReconstructSolidGeometry()
		{
			base.OnReconstructSolidGeometry();
			Rebuild(false);
		}

		public bool IsModifiableBy(ReshapeModifications modification)
		{
			return true;
		}

		/// <summary>
		/// Null when no row properties are attached; otherwise a Poly3 built from the first contour
		/// only.
		/// </summary>
		public IGeo3D GeometricData
		{
			get
			{
				SolarModulRowProperties rowProps = RowProps;
				if(rowProps == null)
				{
					return null;
				}
				return new Poly3(rowProps.Contour[0]);
			}
		}

		public Plane ReshapePlane
		{
			get
			{
				SolarModulRowProperties rowProps = RowProps;
				if(rowProps == null)
				{
					return null;
				}
				return rowProps.Contour[0].GetPolygonPlane();
			}
		}

		/// <summary>
		/// Adds, for each corner of the first contour, the vector from that corner to the contour's
		/// center. For example, a square with corners (0,0), (2,0), (2,2) and (0,2) and center
		/// (1,1) yields (1,1), (-1,1), (-1,-1) and (1,-1).
		/// </summary>
		public override bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
		{
			SolarModulRowProperties rowProps = RowProps;
			if (rowProps == null)
			{
				return false;
			}
			Vector3 origin = rowProps.Contour.Contours[0].GetCenter();
			foreach (Vector3 p in rowProps.Contour.Contours[0].Points)
			{
				toggleOffsets.Add(origin - p);
			}
			return true;
		}
		#endregion
		#region ICustomTaskProvider Members

		/// <summary>
		/// Throws on a null list; otherwise adds one task, which opens the parent area's dialog.
		/// </summary>
		public bool AddCustomTasks(CustomTaskList customTasks)
		{
			if (customTasks == null)
			{
				throw new BaseArgumentNullException("customTasks");
			}
			customTasks.Add(new CustomTask(Strings.mnuChangeSolarArea, new EventHandler(OpenAreaDialogHandler), Shortcut.None));

			return true;
		}

		/// <summary>
		/// The dialog runs between InitializeUpdate and FinalizeUpdate, and the finally block
		/// ensures FinalizeUpdate, and with it RowRebuilded, follows every return path. When the
		/// parent is not a solar area, a message is shown instead.
		/// </summary>
		private void OpenAreaDialogHandler(object sender, EventArgs e)
		{
			if (RowProps == null)
			{
				return;
			}
            bool tx = InitializeUpdate();
			try
			{
				BaseSolarArea baseParent = ParentAreaElement;
				if (baseParent != null)
				{
					DialogResult res = baseParent.ShowDialog();
					if (res == DialogResult.OK)
					{
						return;
					}
				}
				else
				{
					MessageBox.Show(Strings.msgCannotApplyChanges);
					return;
				}
			}
			finally
			{
				FinalizeUpdate(tx);
			}
		}
		#endregion

		#region	Attribute properties
		/// <summary>
		/// Looked up by type among the attached object properties; null when none of that type is
		/// attached.
		/// </summary>
		[AssignableProperty(typeof(Brivelin.CyAEC.ResourceHelper), "strCommonProps")]
		public SolarModulRowProperties RowProps
		{
			get { return objectProps.GetTypedObject(typeof(SolarModulRowProperties)) as SolarModulRowProperties; }
		}

		internal int DisplaySystemIndexOffset
		{
			get { return displaySystemIndexOffset; }
			set { displaySystemIndexOffset = value; }
		}

		internal int DisplaySystemSetIndexOffset
		{
			get { return displaySystemSetIndexOffset; }
			set { displaySystemSetIndexOffset = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Seeds the row's common-distance flag and the list of row distances from the grid before
		/// the base class builds the dialog pages.
		/// </summary>
		public override IList PreparePageDialog(CyDialogPageArgs args)
		{
			BaseSolarArea elem = FindParent(typeof(BaseSolarArea)) as BaseSolarArea;
			if (elem != null)
			{
				GridFlex grid = elem.Props.Grid as GridFlex;
				if (grid != null)
				{
					RowProps.UseCommonRowDistance = grid.UseCommonRowDistance;
					RowProps.DialogDistanceList = grid.GetRowDistanceList();
				}
			}
			return base.PreparePageDialog(args);
		}

		/// <summary>
		/// The scene node is discarded before any check, so even an early return leaves it to be
		/// rebuilt lazily while the contour stays unchanged. The flag argument is not read.
		/// </summary>
		public void Rebuild(bool contourChanged)
		{
			DisposeVisualizationObject(false); // (re)build the visu object at Insert3D or GetVisualizationObject
			SolarModulRowProperties rowProps = RowProps;
			if (rowProps == null)
			{
				return;
			}
			BaseSolarArea pParent = ParentAreaElement;
			if (pParent == null)
			{
				return;
			}
			GridFlex grid = pParent.Props.Grid as GridFlex;
			if (grid == null)
			{
				return;
			}
			// Rectangle covering this row's index in grid-local coordinates; intersecting it with
			// the grid contour trims the row to the usable area.
			Poly2 aBound = grid.GetGridRowBounds(rowProps.RowIndex).CreatePolygon();
			Poly2Ex areaSub = grid.LocalContour;

			Poly2Ex planBound = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, areaSub, new Poly2Ex(aBound));
			if (planBound != null && planBound.ContourCount > 0)
			{
				// The clipped plan outline is lifted to z = 0 in grid-local space, and the
				// transform below then moves it into world space.
				rowProps.Contour = new Poly3Ex(planBound, 0.0);
			}
			else
			{
				// An empty intersection leaves an empty contour rather than a null one, so later
				// Contour accesses have an object to work on.
				rowProps.Contour = new Poly3Ex();
			}
			rowProps.Contour.Transform(grid.MatLocal2World);
		}

		public string GetChildText(AECElement childElement)
		{
			return String.Empty;
		}

		/// <summary>
		/// Display numbers are 1-based: with an offset of 4, system index 0 shows as 5.
		/// </summary>
		public int GetDisplaySystemIndex(int systemIndex)
		{
			return displaySystemIndexOffset + systemIndex + 1;
		}

		public int GetDisplaySystemSetIndex(int systemSetIndex)
		{
			return displaySystemSetIndexOffset + systemSetIndex + 1;
		}
		#endregion

		#region protected methods

		/// <summary>
		/// For each field in this row that places a module, two labels are drawn: one at the
		/// field's first text position with the east-west swap inverted, and one at its second text
		/// position with the swap as set. Each label is inserted only when TryTextBoxDinLegacy
		/// succeeds, and that call also supplies its rotation and length.
		/// </summary>
		protected virtual void Insert2DRepLabels(ViewMan2D viewMan2D)
		{
			SolarModulRowProperties rowProps = RowProps;
			if (rowProps == null)
			{
				return;
			}
			BaseSolarArea pParent = ParentAreaElement;
			if (pParent == null)
			{
				return;
			}
			SolarAreaProperties areaProps = (SolarAreaProperties)pParent.Props;
            if (areaProps == null)
			{
				return;
			}
			GridFlex flexRoofGrid = areaProps.Grid as GridFlex;
			if (flexRoofGrid == null)
			{
				return;
			}
			// A Graphics object from the view form is used to measure text; any other kind of view
			// gets no labels.
			Form view = viewMan2D.View as Form;
			if (view == null)
			{
				return;
			}
			Graphics g = view.CreateGraphics();
			try
			{
				int flexRoofGridFieldCountX = flexRoofGrid.FieldCountX;
				int flexRoofGridFieldCountY = flexRoofGrid.FieldCountY;
				// The row index must be a valid field row; otherwise no labels are drawn.
				if (flexRoofGridFieldCountX > 0 && flexRoofGridFieldCountY > 0 && rowProps.RowIndex < flexRoofGridFieldCountY)
				{
					for (int i = 0; i < flexRoofGridFieldCountX; i++)
					{
						int j = rowProps.RowIndex;
						if (flexRoofGrid.Fields[i, j].PlaceModule)
						{
							// Two numbers per position: PositionNumber 3 starts at 6 and becomes 7
							// for an assignable field, and the second label adds one more for
							// assignable fields, giving 8. A non-assignable field uses 6 for both
							// labels.
							int numberOffset = flexRoofGrid.Fields[i, j].PositionNumber * 2;
							if (flexRoofGrid.Fields[i, j].IsAssignable)
							{
								numberOffset += 1;
							}
							string text = flexRoofGrid.Fields[i, j].GetDisplayText(numberOffset, !flexRoofGrid.SwapEastWest, displaySystemSetIndexOffset, displaySystemIndexOffset);

							double rot = 0.0;
							double len = 0.0;
							if (SolarPlants.TryTextBoxDinLegacy(g, areaProps.Font, areaProps.TextData, text, ref rot, ref len))
							{
								Vector3 pos = new Vector3(areaProps.Grid.GetGridFieldTextPos(i, j, true));
								pos.Transform(areaProps.Grid.LocalToWorldTransformation);
								viewMan2D.InsertText(	this,
														pos,
														text,
														areaProps.Font,
														rot,
														len,
														areaProps.TextData,
                                                        V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Mutateable,
														drawingPriority);
							}

							if (areaProps.Grid.Fields[i, j].IsAssignable)
							{
								numberOffset += 1;
							}

							string cothertext = areaProps.Grid.Fields[i, j].GetDisplayText(
									numberOffset,
									areaProps.Grid.SwapEastWest,
									displaySystemSetIndexOffset,
									displaySystemIndexOffset);

							double orot = 0.0;
							double olen = 0.0;
							if (SolarPlants.TryTextBoxDinLegacy(g, areaProps.Font, areaProps.TextData, cothertext, ref orot, ref olen))
							{
								Vector3 pos = new Vector3(flexRoofGrid.GetGridFieldTextPos(i, j, false));
								pos.Transform(areaProps.Grid.LocalToWorldTransformation);
								viewMan2D.InsertText(	this,
														pos,
														cothertext,
														areaProps.Font,
														orot,
														olen,
														areaProps.TextData,
                                                        V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Mutateable,
														drawingPriority);
							}
						}
					}
				}
			}
			finally
			{
				g.Dispose();
			}
		}

		/// <summary>
		/// Returns at once when the node already has children, so repeated calls do not duplicate
		/// modules. Only while the node is empty is replacement2D cleared and rebuilt to match it.
		/// </summary>
		protected virtual void RebuildVisuObject()
		{
			SolarModulRowProperties rowProps = RowProps;
			if (rowProps == null || visualizationObject == null || visualizationObject.ChildCount > 0)
			{
				return; // finished
			}
			BaseSolarArea pParent = ParentAreaElement;
			if (pParent == null)
			{
				return;
			}
			SolarAreaProperties areaProps = (SolarAreaProperties)pParent.Props;
			if (areaProps == null)
			{
				return;
			}
			GridFlex flexRoofGrid = areaProps.Grid as GridFlex;
			if (flexRoofGrid == null)
			{
				return;
			}
			// Loads the shared module and tray templates that are cloned below.
			SolarPlants.TryLoadFlatModuleObjects();
			replacement2D.Clear();
			int flexCountX = flexRoofGrid.FieldCountX;
			int flexCountY = flexRoofGrid.FieldCountY;
			if (flexCountX == 0 || flexCountY == 0)
			{
				return;
			}
			if (rowProps.RowIndex >= flexCountY)
			{
				return;
			}
			// Stays null for the default Y direction; otherwise it holds a quarter turn about Z,
			// applied to every module and tray before it is moved into place.
			Matrix4 roty = null;
			if (!areaProps.DefaultDirY)
			{
				roty = Matrix4.RotationZ(Constant.Pi / 2.0);
			}
			for (int i = 0; i < flexCountX; ++i)
			{
				int j = rowProps.RowIndex;
				if (flexRoofGrid.Fields[i, j].PlaceModule)
				{
					Vector2 module = flexRoofGrid.GetGridFieldPoint(i, j);
					// Module types whose name ends in "BL" use the alternate module template.
					ISceneNode modyP = areaProps.ModuleType.EndsWith("BL") ? (ISceneNode)SolarPlants.moduleViewBL.Clone() : (ISceneNode)SolarPlants.moduleView.Clone();
					V2DObjectList repP = (V2DObjectList)SolarPlants.moduleV2DObjects.Clone();
					if (roty != null)
					{
						modyP.LocalTransform.Transform(roty);
						repP.Transform(roty);
					}
					// Rotation comes before translation, so each module turns about its own
					// origin, is then lifted by half its height to sit on the plane, and is moved
					// to its field point.
					modyP.LocalTransform.Move(module.x, module.y, 0.5 * modyP.WorldBounds.BoxHeight);
					repP.Translate(module.x, module.y);
					foreach (V2DObject repC in repP)
					{
						// Assignable fields draw in the module line style and the others in the
						// system line style.
						if (flexRoofGrid.Fields[i, j].IsAssignable)
						{
							repC.LineProps = areaProps.ModuleLineProps;
						}
						else
						{
							repC.LineProps = areaProps.SystemLineProps;
						}
					}
					visualizationObject.AddChild(modyP);
					replacement2D.AddRange(repP);
				}
			}
			// Node columns run from 0 through FieldCountX inclusive, one more than the field
			// columns.
			for (int i = 0; i <= flexCountX; ++i)
			{
				int j = rowProps.RowIndex;
				if (flexRoofGrid.Nodes[i, j].PlaceAnyTray)
				{
					Vector2 pos = flexRoofGrid.GetGridNodePoint(i, j);
					ISceneNode tryP = (ISceneNode)SolarPlants.trayView.Clone();
					V2DObjectList refP = (V2DObjectList)SolarPlants.trayV2DObjects.Clone();
					double x = 0.0f;
					double y = 0.0f;
					// If both end flags are set, the end offset wins, and likewise a right move
					// overrides a left one. Each offset is half the tray's depth or width.
					if (flexRoofGrid.Nodes[i, j].PlaceEndTrayAtStart != false)
					{
						y = 0.5 * tryP.WorldBounds.BoxDepth;
					}
					if (flexRoofGrid.Nodes[i, j].PlaceEndTrayAtEnd != false)
					{
						y = -0.5 * tryP.WorldBounds.BoxDepth;
					}
					if (flexRoofGrid.Nodes[i, j].MoveTrayLeft != false)
					{
						x = -0.5 * tryP.WorldBounds.BoxWidth;
					}
					if (flexRoofGrid.Nodes[i, j].MoveTrayRight != false)
					{
						x = 0.5 * tryP.WorldBounds.BoxWidth;
					}
					// The offset is applied before the rotation so that it turns together with the
					// tray.
					if (!Util.NearZero(x) || !Util.NearZero(y))
					{
						tryP.LocalTransform.Move(x, y, 0.0);
						refP.Translate(x, y);
					}
					if (roty != null)
					{
						tryP.LocalTransform.Transform(roty);
						refP.Transform(roty);
					}
					tryP.LocalTransform.Move(pos.x, pos.y, 0.5 * tryP.WorldBounds.BoxHeight);
					refP.Translate(pos.x, pos.y);
					visualizationObject.AddChild(tryP);
					replacement2D.AddRange(refP);
				}
			}
			// Everything above was built in grid-local space. The 3D node receives the grid
			// transform through its transform control, while the 2D list has its coordinates
			// transformed in place.
			visualizationObject.TransformControl.SetTransform(flexRoofGrid.LocalToWorldTransformation);
			replacement2D.Transform(flexRoofGrid.LocalToWorldTransformation);
		}
		#endregion

        #region ToolTipInfo interface

        /// <summary>
        /// Builds an HTML-style text joined with &lt;br/&gt;. Plant details are added only when the
        /// grid counts modules and the plant properties are flat-roof properties; overall power is
        /// modules times peak power divided by 1000, so 24 modules of 405 Wp give 9.72 kWp.
        /// </summary>
        public override ObjectToolTipInfo GetToolTipInfo()
        {
            ObjectToolTipInfo toolTipInfo = new ObjectToolTipInfo();
            StringBuilder sb = new StringBuilder(GetToolTipInfoObjectText());
            sb.Append(",<br/>");
            sb.Append(objectFoil != null ? objectFoil.NameExtended : "Error - base object without foil reference!");
            SolarAreaProperties props = ParentAreaElement.Props as SolarAreaProperties;
            if (props != null && props.Grid.ModuleCntCommon > 0)
            {
                FlatRoofBaseProperties rProps = ParentAreaElement.IPlantProperties as FlatRoofBaseProperties;
                if (rProps != null)
                {
                    sb.Append("<br/><br/>");
                    sb.Append(Strings.strToolTipMountingSystem + props.Grid.PlantTypeName + "<br/>");
                    sb.Append(Strings.strToolTipModuleType + rProps.ModuleName + "<br/>");
                    sb.Append(Strings.strToolTipArea + Math.Round(props.Contour[0].Area, 2) + "m²<br/>");
                    sb.Append(Strings.strToolTipModulesCount + props.Grid.ModuleCntCommon + "<br/>");
                    sb.Append(Strings.strToolTipModuleDimension + Math.Round(rProps.Height,3) +
                        "m * " + Math.Round(rProps.Width,3) +
                        "m * " + Math.Round(rProps.Depth, 3) + "m<br/>");

                    sb.Append(Strings.strTooltipModuleNominalPower +
                        rProps.PeakPower + " Wp<br/>");

                    sb.Append(Strings.strToolTipNominalPowerOverall +
                        Math.Round(props.Grid.ModuleCntCommon * rProps.PeakPower / 1000.0, 2) + " kWp<br/>");
                }
            }

            // A hint about activating the foil is appended when the active view is 3D and its
            // active foil is not the element's foil.
            IViewMap actViewMap = Brivelin.CyCore.Application.ActiveViewMap;
            if (actViewMap is ViewMap3D && actViewMap.ActiveFoil != this.objectFoil)
            {
                sb.Append(",<br/>");
                sb.Append(Brivelin.CyCore.ResourceHelper.GetString("strHintActivateFoilIn3D"));
            }

            toolTipInfo.ToolTipText = sb.ToString();
            return toolTipInfo;
        }
        #endregion
    }
}
