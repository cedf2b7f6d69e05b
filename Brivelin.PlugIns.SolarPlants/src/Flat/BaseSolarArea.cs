/*
 * Implements a flat solar area element: a contour polygon carrying a module grid, from which it
 * builds child row elements, 2D plan and section drawings, and a lazily built 3D scene group of
 * modules, trays, profile sweeps and the area surface. Move, Rotate, Transform and Reshape update
 * the contour and grid origin, then go through UpdateRowsForced. That either calls Rebuild or
 * updates the element tree. Rebuild drops the scene, recomputes the grid and matches child rows to
 * grid rows that hold modules. System numbers shown on labels are shifted per area by offsets that
 * UpdateDisplayIndexOffsets sums over earlier areas on the same foil. After deserialization,
 * reference reconstruction or undo cloning, the grid is rebound to its area with RebuildForArea
 * before it is read.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.GridControl;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.CySolid.Collections;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.SolarPlants.Flat.Flex;
using Brivelin.PlugIns.SolarPlants.Flat.FlatBase;
using Brivelin.PlugIns.SolarPlants.Flat.GenericFlatOpposed;
using Brivelin.PlugIns.SolarPlants.Flat.GenericFlatStandard;
using Brivelin.PlugIns.SolarPlants.Flat.Internals;
using Brivelin.PlugIns.SolarPlants.Flat.Ofl;
using Brivelin.PlugIns.SolarPlants.PartsList;
using Brivelin.PlugIns.SolarPlants.Resources;
using Brivelin.PlugIns.SolarPlants.Roofs.AEC;
using Brivelin.PlugIns.SolarPlants.Roofs.AEC.GenericBase;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.SolarPlants.Flat
{
    [Serializable]
    public class BaseSolarArea : AECElement, IReshapeable, ICustomTaskProvider, IAECTreeElement, ISolidCursorProvider
    {
        /// <summary>
        /// Added to zero-based system indices so that numbering continues from the previous areas
        /// on the same foil; set by UpdateDisplayIndexOffsets.
        /// </summary>
        private int m_DisplaySystemIndexOffset;
        /// <summary>
        /// Same running offset as above, but counted over system sets instead of systems.
        /// </summary>
        private int m_DisplaySystemSetIndexOffset;
        [NonSerialized]
        public EventHandler AreaRebuilded;
        [NonSerialized]
        private readonly V2DObjectList gridExtentSet = new V2DObjectList();

        #region ' constructor '

        /// <summary>
        /// Takes from propsList only property sets registered for BaseSolarArea itself, cloning
        /// each so that the element never shares a dialog data object with the list.
        /// </summary>
        public BaseSolarArea(Document doc, IList propsList)
            : base(doc)
        {
            var myType = typeof(BaseSolarArea);
            foreach (var o in propsList)
            {
                var props = o as BaseProperties;
                if (props != null && props.BaseObjectType == myType)
                    objectProps.Add((BaseProperties) ((CyDialogData) props).Clone());
            }
            // A newly created area counts as finished with build editing.
            objectFlags |= BaseObjectFlags.BBuildEditFinished;
        }

        public BaseSolarArea(BaseSolarArea source)
            : base(source)
        {
        }

        /// <summary>
        /// Streams that stored no flags at all get the finished flag, so they behave like new
        /// areas; any stored flags are kept as they are.
        /// </summary>
        public BaseSolarArea(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (objectFlags == 0)
                objectFlags |= BaseObjectFlags.BBuildEditFinished;
        }

        #endregion

        #region ' Property access '

        [AssignableProperty(typeof(CyAEC.ResourceHelper), "strCommonProps", AssignablePropertyType.Include)]
        public SolarAreaProperties Props
        {
            // First SolarAreaProperties in objectProps, or null; nearly every method below returns
            // early when this is null.
            get { return objectProps.GetTypedObject(typeof(SolarAreaProperties)) as SolarAreaProperties; }
        }

        internal int DisplaySystemIndexOffset
        {
            get { return m_DisplaySystemIndexOffset; }
            set { m_DisplaySystemIndexOffset = value; }
        }

        internal int DisplaySystemSetIndexOffset
        {
            get { return m_DisplaySystemSetIndexOffset; }
            set { m_DisplaySystemSetIndexOffset = value; }
        }

        #endregion

        /// <summary>
        /// Resets every child row to a distance of zero with the common row distance switched off.
        /// Rows are collected first and changed in a second pass, so Children is not enumerated
        /// while row properties change.
        /// </summary>
        public void InitRows()
        {
            var rows = new BaseObjectCollList();
            foreach (var el in Children)
              {
                var srE = el as SolarModulRowElement;
                if (srE != null)
                    rows.Add(srE);
              }
          foreach (var el in rows)
            {
              var row = (SolarModulRowElement) el;
              var ps = row.RowProps;
              if (ps != null)
                  {
                  ps.DistanceToNext = 0.0;
                    ps.UseCommonRowDistance = false;
                  }
              }
        }


        /// <summary>
        /// Full rebuild: the scene node is disposed first, so that the next GetVisualizationObject
        /// builds it again from the new grid. Any exception ends the rebuild without notice and
        /// leaves the rows as far as they got.
        /// </summary>
        public void Rebuild(bool contourChanged)
        {
            try
            {
                DisposeVisualizationObject(true);
                var props = Props;
                if (props == null)
                    return;

                // The grid layout is rebuilt only when the contour changed; Compute runs in both
                // cases.
                if (contourChanged && props.Grid.IsComputable)
                    props.Grid.Rebuild();

                if (props.Grid.IsComputable)
                    props.Grid.Compute();

                RebuildModuleRows();
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch
            {
            }
        }

        /// <summary>
        /// Builds one row with a copy of the common row properties, carrying the gap to the next
        /// row and its grid row index. index must lie within rowDists. Types other than the two
        /// generic flat ones fall back to the plain row element.
        /// </summary>
        private SolarModulRowElement CreateModulRow(Type rowType, SolarModulRowProperties commonRowProps, int index, double[] rowDists)
        {
            var rowProps = new SolarModulRowProperties(commonRowProps)
            {
                DistanceToNext = rowDists[index],
                RowIndex = index
            };

            SolarModulRowElement srRow = null;
            if (rowType == typeof(GenericFlatElement))
                srRow = new GenericFlatElement(Document, rowProps);
            else if (rowType == typeof(GenericFlatOpposedElement))
                srRow = new GenericFlatOpposedElement(Document, rowProps);
            else
                srRow = new SolarModulRowElement(Document, rowProps);
            return srRow;
        }

        /// <summary>
        /// Replaces all plant property sets with a clone of props at the front of Properties, where
        /// IPlantProperties picks it up first. When props is not AECProperties, the old sets are
        /// only removed.
        /// </summary>
        internal void SetPlantProperties(ISolarAreaPlantProperties props)
        {
            var propsToRemove = new BasePropertiesCollList();
            foreach (var oProps in Properties)
            {
                if (oProps is ISolarAreaPlantProperties)
                    propsToRemove.Add(oProps);
            }
            foreach (BaseProperties oProps in propsToRemove)
            {
                Properties.Remove(oProps);
            }

            var aProps = props as AECProperties;
            if (aProps != null)
            {
                if (Properties.Count > 0)
                    Properties.Insert(0, (BaseProperties)((CyDialogData)aProps).Clone());
                else
                    Properties.Add((BaseProperties)((CyDialogData)aProps).Clone());
            }
        }

        internal ISolarAreaPlantProperties IPlantProperties
        {
            get { return Properties.OfType<ISolarAreaPlantProperties>().Select(bp => bp).FirstOrDefault(); }
        }

        internal SolarModulRowProperties RowProperties
        {
            get { return Properties.OfType<SolarModulRowProperties>().Select(cp => cp).FirstOrDefault(); }
        }

        /// <summary>
        /// Row type to create for this plant; without plant properties the plain row element is
        /// used.
        /// </summary>
        internal Type RowElementType
        {
            get
            {
                var props = IPlantProperties;
                return props == null ? typeof(SolarModulRowElement) : props.RowElementType;
            }
        }

        /// <summary>
        /// Matches child row elements to grid rows. Only grid rows (index j) with at least one
        /// field set to place a module get a row. Existing rows are reused in order when their type
        /// fits, and every child row left unused is removed at the end.
        /// </summary>
        private void RebuildModuleRows()
        {
            var props = Props;
            if (props == null)
                return;
            var plantProps = IPlantProperties;
            // Lets the plant properties reset their state before rows are rebuilt.
            if (plantProps != null)
                plantProps.InitRebuild();

            var oldRows = new BaseObjectCollList();
            foreach (var el in Children)
            {
                var srE = el as SolarModulRowElement;
                if (srE != null)
                    oldRows.Add(srE);
            }
            // Working copy: each reused row is taken out of it, and whatever remains is deleted
            // after the loop.
            var rows = new BaseObjectCollList(oldRows);
            var gridFlex = props.Grid as GridFlex;

            // Only GridFlex grids carry the field data needed for rows; with any other grid, all
            // existing rows are removed.
            if (gridFlex == null)
            {
                foreach (BaseObject row in rows)
                {
                    var aecrow = (AECElement) row;
                    RemoveChildElement(aecrow, false);
                }
                return;
            }

            var rowDists = props.Grid.GetVariableRowDistsInWC();
            // Without variable row distances, the rows are left untouched.
            if (rowDists == null || rowDists.Length < 1)
                return;

            // Default row properties registered for SolarModulRowElement, or fresh defaults when
            // none are registered.
            var commonRowProps = Application.BaseProps.FindBasePropertiesList(typeof(SolarModulRowElement), 0)
                .GetTypedObject(typeof(SolarModulRowProperties)) as SolarModulRowProperties ?? new SolarModulRowProperties();
            var rowElementType = RowElementType;

            var xAxisCount = props.Grid.FieldCountX;
            var yAxisCount = props.Grid.FieldCountY;
            var currRowIndex = 0;

            for (var j = 0; j < yAxisCount; j++)
            {
                var placeModuleForRow = false;
                for (var i = 0; i < xAxisCount; i++)
                {
                    if (!gridFlex.Fields[i, j].PlaceModule)
                        continue;
                    placeModuleForRow = true;
                    break;
                }

                if (!placeModuleForRow)
                    continue;
                // Worked case: with two old rows and three grid rows where row 1 is empty, j = 0
                // reuses oldRows[0] and sets currRowIndex to 1. j = 1 is skipped. j = 2 is at
                // least oldRows.Count, so a new row is created, and oldRows[1] stays in rows and
                // is removed below.
                if (j >= oldRows.Count)
                {
                   var newRow = CreateModulRow(rowElementType, commonRowProps, j, rowDists);
                    AddChildElement(newRow, false);
                    newRow.Rebuild(true);
                }
                else
                {
                    // A row of the wrong type is not converted; a new row is added, and the old
                    // one stays in rows, so it is deleted afterwards.
                    if (oldRows[currRowIndex].GetType() != rowElementType)
                    {
                        var newRow = CreateModulRow(rowElementType, commonRowProps, j, rowDists);
                        AddChildElement(newRow, false);
                        newRow.Rebuild(true);
                    }
                    else
                    {
                        rows.Remove(oldRows[currRowIndex]);

                        var row = oldRows[currRowIndex] as SolarModulRowElement;
                        if (row != null)
                          {
                            // Reused rows take the current gap and grid row index before they
                            // rebuild.
                            row.RowProps.DistanceToNext = rowDists[j];
                            row.RowProps.RowIndex = j;
                            row.Rebuild(true);
                          }
                    }
                }
                // Counts only grid rows that hold modules, so it walks oldRows in order while
                // skipping empty grid rows.
                currRowIndex++;
            }

            foreach (BaseObject row in rows)
            {
                var aecrow = (AECElement) row;
                RemoveChildElement(aecrow, false);
            }

            // When the row properties ask for a common distance, every child row gets that
            // distance, overriding the per-row values just assigned.
            var rp = RowProperties;
            if (rp != null)
            {
              foreach (var el in Children)
              {
                var row = el as SolarModulRowElement;
                if (row != null && rp.UseCommonRowDistance)
                  {
                  row.RowProps.DistanceToNext = rp.DistanceToNext;
                  }
                }
            }
        }

     

        /// <summary>
        /// One-based index shown to the user: an offset of 3 and systemIndex 0 give 4.
        /// </summary>
        public int GetDisplaySystemIndex(int systemIndex)
        {
            return m_DisplaySystemIndexOffset + systemIndex + 1;
        }

        /// <summary>
        /// Same numbering for system sets: offset plus index plus one.
        /// </summary>
        public int GetDisplaySystemSetIndex(int systemSetIndex)
        {
            return m_DisplaySystemSetIndexOffset + systemSetIndex + 1;
        }

        /// <summary>
        /// Gives each solar area on this foil, in list order, the number of systems and system sets
        /// of all areas before it. For example, areas A with 2 systems and B with 3 get offsets 0
        /// and 2, so B's first system displays as 3. Areas without Props are skipped and add
        /// nothing.
        /// </summary>
        public void UpdateDisplayIndexOffsets(bool updateDependingObjects)
        {
            if (objectFoil == null)
                return;

            var systemIndexOffset = 0;
            var systemSetIndexOffset = 0;
            foreach (var myArea in ((BGroup) objectFoil).BaseObjectList.OfType<BaseSolarArea>().Where(myArea => myArea.Props != null))
            {
                myArea.DisplaySystemIndexOffset = systemIndexOffset;
                myArea.DisplaySystemSetIndexOffset = systemSetIndexOffset;
                systemIndexOffset += myArea.Props.Grid.Systems.Count;
                systemSetIndexOffset += myArea.Props.Grid.SystemSets.Count;
            }
        }

        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            base.OnAppliedData(eventArgs);

            // Data applied without dialog event data rebuilds the area, unless it is part of an
            // element tree.
            if (eventArgs?.EventArgs == null)
            {
                if (!IsTreeElement)
                    Rebuild(true);
                return;
            }

            switch (eventArgs.EventArgs.Reason)
            {
                // On Accept, the solid and the scene node are built anew; on Reset, the existing
                // scene node is only updated; any other reason does nothing beyond the base call.
                case DialogChangeReason.Accept:
                    ConstructSolidGeometry();
                    visualizationObject = CreateVisualizationObject();
                    break;

                case DialogChangeReason.Reset:
                    UpdateVisualizationObject();
                    break;
            }
        }

        /// <summary>
        /// Context task: asks for a length and moves the area by that amount along the normal of
        /// the contour plane. Cancel or a value near zero changes nothing.
        /// </summary>
        private void AdjustLevel(object sender, EventArgs args)
        {
            var dialog = new EditValueDialog(0.0)
            {
                Description = Resources.Strings.strAdjustLevelDescription,
                Title = Resources.Strings.mnuAdjustLevel,
                ValueType = NumericValueType.Length
            };

            if (dialog.ShowDialog(Application.MDIWindow) == DialogResult.OK)
            {
                var props = Props;
                if (props == null || dialog.CurrentValue.NearZero())
                    return;

                // Move runs between InitializeUpdate and FinalizeUpdate, so the shift is recorded
                // as one update; FinalizeUpdate runs even when Move throws.
                var undoEnabled = InitializeUpdate();
                try
                {
                  var moveVector = props.Contour.GetPolygonPlane().Normal*dialog.CurrentValue;
                  Move(moveVector, true);
                }
                finally
                {
                    FinalizeUpdate(undoEnabled);
                }
            }
        }

        /// <summary>
        /// Plan fill: blue hatch forced to alpha 25 so that it is nearly transparent. It is drawn
        /// one priority below this element, so it sits under the element's other drawings.
        /// </summary>
        private void Draw2DArea(ViewMan2D viewMan, SolarAreaProperties props)
        {
            var fillProps = new HatchFillProperties(FillStyle.Hatched, Color.Blue);
            if (fillProps.FillColor.A != 25)
            {
                var newColor = Color.FromArgb(25, fillProps.FillColor);
                fillProps.FillColor = newColor;
            }

            viewMan.InsertPoly3Ex(this, props.Contour, props.AreaLineProps, fillProps,
                V2DObjectBehaviorFlags.IsTransparent | V2DObjectBehaviorFlags.IsFillable |
                V2DObjectBehaviorFlags.IsSelectable, drawingPriority - 1);
        }

        /// <summary>
        /// In top views the contour is drawn as a fill; in section views it is drawn as an outline
        /// plus, when the scene has children, its mesh. Field labels are added only when the grid
        /// has no variable row distances.
        /// </summary>
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            var props = Props;
            if (props == null)
                return;
            var visOb = GetVisualizationObject();

            if (props.Grid.GetVariableRowDistsInWC() != null)
            {
                if (viewMan is ViewManTopView)
                {
                    Draw2DArea(viewMan, props);
                }
                else if (viewMan is ViewManSection)
                {
                    viewMan.InsertPoly3Ex(this, props.Contour, props.AreaLineProps,
                        HatchFillProperties.Empty,
                        V2DObjectBehaviorFlags.ReactToRedraw | V2DObjectBehaviorFlags.IsFillable |
                        V2DObjectBehaviorFlags.IsSelectable);

                    if (visOb != null && visOb.ChildCount > 0)
                        ((ViewManSection) viewMan).InsertMeshObject(this, visualizationObject,
                            BMeshObject.MeshLineProps, HatchFillProperties.Empty,
                            V2DObjectBehaviorFlags.ReactToRedraw | V2DObjectBehaviorFlags.IsFillable |
                            V2DObjectBehaviorFlags.IsSelectable);
                }
                return;
            }

            if (viewMan is ViewManTopView)
            {
                Draw2DArea(viewMan, props);
                RenderFieldText(viewMan);
            }
            else if (viewMan is ViewManSection)
            {
                viewMan.InsertPoly3Ex(this, props.Contour, props.AreaLineProps, 
                    HatchFillProperties.Empty,
                    V2DObjectBehaviorFlags.ReactToRedraw | V2DObjectBehaviorFlags.IsFillable |
                    V2DObjectBehaviorFlags.IsSelectable);

                if (visOb != null && visOb.ChildCount > 0)
                    ((ViewManSection) viewMan).InsertMeshObject(this, visualizationObject, BMeshObject.MeshLineProps,
                        HatchFillProperties.Empty,
                        V2DObjectBehaviorFlags.ReactToRedraw | V2DObjectBehaviorFlags.IsFillable |
                        V2DObjectBehaviorFlags.IsSelectable);
            }
        }

        public override void Insert3DRep(ViewMan3D viewMan)
        {
            try
            {
                // Selection and highlight state are copied onto the scene node on each insert;
                // errors are logged instead of thrown into the 3D view.
                var visOb = GetVisualizationObject();
                if (visOb == null)
                    return;
                visOb.Selected = objectSelected;
                visOb.Highlighted = objectHighlighted;
                viewMan.InsertVisualizationObject(this, visOb);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
            }
        }

        /// <summary>
        /// Outline from the first contour: taken as it is for top views or no view, converted into
        /// view coordinates for sections; otherwise, or with no contour, the base result is used.
        /// </summary>
        public override Poly2 GetPoly2D(ViewMan2D viewMan)
        {
            var props = Props;
            if (props != null && props.Contour.ContourCount > 0)
            {
                if (viewMan == null || viewMan is ViewManTopView)
                    return new Poly2(props.Contour[0], Util.AxisType.Y);
                if (viewMan is ViewManSection)
                    return new Poly2(viewMan.WCtoViewManC(props.Contour[0]), Util.AxisType.Y);
            }
            return base.GetPoly2D(viewMan);
        }

        /// <summary>
        /// The contour and the grid origin are translated with the element, and then rows and
        /// visuals follow through UpdateRowsForced.
        /// </summary>
        public override void Move(Vector3 translation, bool createUndoEntry)
        {
            base.Move(translation, createUndoEntry);
            var props = Props;
            if (props == null)
                return;
            props.Contour.Translate(translation);
            props.Grid.Pos.Translate(translation);
            UpdateRowsForced();
        }

        /// <summary>
        /// The base Rotate is not called here; only the contour and grid origin are rotated before
        /// the rows update.
        /// </summary>
        public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
        {
            var props = Props;
            if (props == null)
                return;
            props.Contour.Rotate(center, axis, angle);
            props.Grid.Pos.Rotate(center, axis, angle);
            UpdateRowsForced();
        }

        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            var props = Props;
            if (props == null)
                return;
            props.Contour.Transform(matrix);
            props.Grid.Pos.Transform(matrix);
            UpdateRowsForced();
        }

        /// <summary>
        /// Only polygon reshapes are applied: the new polygon is copied into the first contour, and
        /// the grid and rows follow through UpdateRowsForced.
        /// </summary>
        public override void Reshape(BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
        {
            base.Reshape(reshapeData, createUndoEntry);

            var props = Props;
            if (props == null)
                return;
            var oldPoly = reshapeData.oldGeo as Poly3;
            var newPoly = reshapeData.newGeo as Poly3;

            if (oldPoly == null || newPoly == null)
                return;

            if (props.Contour.ContourCount < 1)
                return;

            props.Contour[0].CopyValuesFrom(newPoly);
            UpdateRowsForced();
        }

        /// <summary>
        /// Areas outside any element tree, and trees whose grid has no variable row distances,
        /// simply rebuild. Otherwise the root updates the whole tree, which also raises
        /// AreaRebuilded, and a child updates only its own bough; both record an undo entry and
        /// redraw.
        /// </summary>
        private void UpdateRowsForced()
        {
            if (!IsTreeElement && !IsPartOfTree)
            {
                Rebuild(true);
                return;
            }

            if (Props.Grid.GetVariableRowDistsInWC() == null)
            {
                Rebuild(true);
                return;
            }

            var root = GetRoot();
            if (this == root)
            {
                var updateData = GetUpdateData(TreeMutationReason.Modified);
                UpdateTree(Document.UndoMode.PostModEntryWithRedraw, updateData, false, true, false);
            }
            else
            {
                UpdateBough(this, Document.UndoMode.PostModEntryWithRedraw);
            }
        }

        /// <summary>
        /// Refuses job data application and tree mutation; all other modifications are allowed.
        /// </summary>
        public override bool IsMutableBy(Modifications modification)
        {
            if (FlagSet.AnyFlagsSet(modification, Modifications.JobDataApplied | Modifications.TreeMutation))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creation reference, rotation and conversion tools are kept in the contour plane.
        /// </summary>
        public override ToolConstraint GetMutationConstraint(Tool tool, Modifications modification)
        {
            var props = Props;
            if (props != null && FlagSet.AnyFlagsSet(modification, Modifications.CreationReference | Modifications.Rotation | Modifications.Conversion))
                return new ToolConstraintPlane(props.Contour.GetPolygonPlane());
            return base.GetMutationConstraint(tool, modification);
        }

        /// <summary>
        /// The copy gets a new GUID, so it is a separate object rather than a second reference to
        /// the same identity.
        /// </summary>
        public override object Clone()
        {
            return new BaseSolarArea(this) {objectGuid = Guid.NewGuid()};
        }

        /// <summary>
        /// Tree callback; failures are logged with their stack trace instead of being thrown to the
        /// caller.
        /// </summary>
        public virtual void RebuildTree(AECElement sender, object data)
        {
            try
            {
                Rebuild(true);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Undo copy including children; its grid is bound to the clone and rebuilt, so it does not
        /// keep pointing at this area.
        /// </summary>
        public override object CloneUndo()
        {
            var clone = CloneWithChildren(null, true, null, true) as BaseSolarArea;
            if (clone != null)
            {
                clone.Props.Grid.RebuildForArea(clone);
                clone.Props.Grid.Rebuild();
            }
            return clone;
        }

        public override string GetTypeName(TypeNameCase nameCase)
        {
            switch (nameCase)
            {
                case TypeNameCase.Plural:
                    return Resources.Strings.strSolarAreaPlural;

                case TypeNameCase.Genitive:
                    return Resources.Strings.strSolarAreaGenitive;
            }
            return Resources.Strings.strSolarAreaSingular;
        }

        /// <summary>
        /// Builds the scene group lazily: the mesh first, then the profile sweeps. LockDispose
        /// keeps it alive until it is disposed on purpose, for example by Rebuild.
        /// </summary>
        public override ISceneNode GetVisualizationObject()
        {
            if (visualizationObject == null)
            {
                visualizationObject = SceneManager.CreateGroupNode();
                visualizationObject.GUID = objectGuid;
                CreateMeshVisualization();
                CreateModulesVisualization();
                visualizationObject.Selectable = true;
                visualizationObject.LockDispose = true;
            }
            return visualizationObject;
        }

        public override void OnReconstructReferences()
        {
            base.OnReconstructReferences();
            // Display offsets are recomputed before the grid is bound again to this area.
            UpdateDisplayIndexOffsets(false);
            Props.Grid.RebuildForArea(this);
        }

        /// <summary>
        /// Once solid geometry is reconstructed, rows and visuals are rebuilt from the grid.
        /// </summary>
        public override void OnReconstructSolidGeometry()
        {
           base.OnReconstructSolidGeometry();
          Rebuild(true);
        }

        public override void OnDeserializationFinished()
        {
            base.OnDeserializationFinished();
            // The grid does not save its area: it takes it again before the parts list reads the grid.
            Props.Grid.RebuildForArea(this);
            // A parts list is generated only when parts list properties are attached.
            var partsProps = Properties.GetTypedObject(typeof(SolarPlantPartsListProperties)) as SolarPlantPartsListProperties;
            if (partsProps != null)
                PartsListCreator.GenerateList(this, partsProps);
        }

        #region ' Reshape'

        public bool IsModifiableBy(ReshapeModifications modification)
        {
            return true;
        }

        /// <summary>
        /// Copy of the first contour, so reshape tools do not edit the stored polygon directly.
        /// </summary>
        public IGeo3D GeometricData
        {
            get
            {
                var props = Props;
                if (props == null)
                    return null;
                return new Poly3(props.Contour[0]);
            }
        }

        /// <summary>
        /// Plane of the first contour, in which reshaping takes place.
        /// </summary>
        public Plane ReshapePlane
        {
            get
            {
                var props = Props;
                if (props == null)
                    return null;
                return props.Contour[0].GetPolygonPlane();
            }
        }

        public bool IsReshapeableNumeric
        {
            get { return false; }
        }

        public AllowedReshapeViews AllowedViews
        {
            get
            {
                return AllowedReshapeViews.Default;
            }

            set
            { //not changeable
            }
        }

        #endregion

        #region ' IApplyModFromSystem '

        /// <summary>
        /// Offset from each vertex of the first contour to its center, one entry per vertex.
        /// </summary>
        public override bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
        {
            var props = Props;
            if (props == null)
                return false;
            var center = props.Contour.Contours[0].GetCenter();
            foreach (var point in props.Contour.Contours[0].Points)
            {
                toggleOffsets.Add(center - point);
            }
            return true;
        }

        #endregion

        #region ' ICustomTaskProvider '

        /// <summary>
        /// Adds the adjust-level task; a null list throws.
        /// </summary>
        public bool AddCustomTasks(CustomTaskList customTasks)
        {
            if (customTasks == null)
                throw new BaseArgumentNullException("customTasks");
            customTasks.Add(new CustomTask(Resources.Strings.mnuAdjustLevel, AdjustLevel, Shortcut.None));
            return true;
        }

        #endregion

        /// <summary>
        /// Listeners are notified only after the base tree update has finished.
        /// </summary>
        public override void UpdateTree(Document.UndoMode undoMode, object updateData, bool reactive, bool replace, bool sendEvents)
        {
            base.UpdateTree(undoMode, updateData, reactive, replace, sendEvents);
            if (AreaRebuilded != null)
                AreaRebuilded(this, new EventArgs());
        }

        /// <summary>
        /// Measures and places two labels per module field using a Graphics object from the view's
        /// form. Views that are not forms get no text. The Graphics object is released in finally,
        /// even when layout throws.
        /// </summary>
        private void RenderFieldText(ViewMan2D viewMan)
        {
            var props = Props;
            if (props == null)
                return;

            var form = viewMan.View as Form;
            if (form == null)
                return;

            var graphics = form.CreateGraphics();
            try
            {
                // Running label number over the whole grid, X outer and Y inner. An assignable
                // field advances it before each of its two labels, so the first assignable field
                // shows 1 on top and 2 below, while non-assignable fields repeat the current
                // number.
                var moduleIndex = 0;
                var xAxisCount = props.Grid.FieldCountX;
                var yAxisCount = props.Grid.FieldCountY;
                if (xAxisCount > 0 && yAxisCount > 0)
                {
                    for (var i = 0; i < xAxisCount; i++)
                    {
                        for (var j = 0; j < yAxisCount; j++)
                        {
                            if (!props.Grid.Fields[i, j].PlaceModule)
                                continue;
                            if (props.Grid.Fields[i, j].IsAssignable) moduleIndex++;
                            // The top label uses the inverted east-west swap flag and the bottom
                            // label the flag as set, so the two halves read in opposite
                            // directions.
                            var topLablel = props.Grid.Fields[i, j].GetDisplayText(
                                moduleIndex, (!props.Grid.SwapEastWest), m_DisplaySystemSetIndexOffset, m_DisplaySystemIndexOffset);
                            var topFrameWidth = 0.0;
                            var topFrameHeight = 0.0;

                            // Text is inserted only when the box could be measured; the field text
                            // position in grid coordinates is then moved to world coordinates.
                            if (SolarPlants.TryTextBoxDinLegacy(graphics, props.Font, props.TextData, topLablel, ref topFrameWidth,
                                    ref topFrameHeight))
                            {
                                var topTextPos = new Vector3(props.Grid.GetGridFieldTextPos(i, j, true));
                                topTextPos.Transform(props.Grid.LocalToWorldTransformation);
                                viewMan.InsertText(this, topTextPos, topLablel, props.Font,
                                    topFrameWidth, topFrameHeight, props.TextData,
                                    V2DObjectBehaviorFlags.IsSelectable | V2DObjectBehaviorFlags.ReactToRedraw,
                                    drawingPriority);
                            }

                            if (props.Grid.Fields[i, j].IsAssignable) moduleIndex++;
                            var botLablel = props.Grid.Fields[i, j].GetDisplayText(
                                moduleIndex, props.Grid.SwapEastWest, m_DisplaySystemSetIndexOffset, m_DisplaySystemIndexOffset);
                            var botFrameWidth = 0.0;
                            var botFrameHeight = 0.0;
                            if (
                                SolarPlants.TryTextBoxDinLegacy(graphics, props.Font, props.TextData, botLablel, ref botFrameWidth,
                                    ref botFrameHeight))
                            {
                                var botTextPos = new Vector3(props.Grid.GetGridFieldTextPos(i, j, false));
                                botTextPos.Transform(props.Grid.LocalToWorldTransformation);
                                viewMan.InsertText(this, botTextPos, botLablel, props.Font,
                                    botFrameWidth, botFrameHeight, props.TextData,
                                    V2DObjectBehaviorFlags.IsSelectable | V2DObjectBehaviorFlags.ReactToRedraw,
                                    drawingPriority);
                            }
                        }
                    }
                }
            }
            finally
            {
                graphics.Dispose();
            }
        }

        /// <summary>
        /// Builds a solid from two faces, the polygon and a reversed copy, so the flat area has a
        /// face on each side. fieldType is passed to Construct, and any failure yields null.
        /// </summary>
        internal Solid ConstructPrismoid(Poly3 poly, int fieldType)
        {
            try
            {
                var prismoid = new Solid();
                var facePolys = new Poly3List();
                AECRoofElement.AddFacePoly(facePolys, poly);
                var polyWorldInv = new Poly3(poly);
                polyWorldInv.Points.Reverse();
                AECRoofElement.AddFacePoly(facePolys, polyWorldInv);
                prismoid.Construct(facePolys, fieldType);
                prismoid.TextureMatrixInverted = null;
                return prismoid;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Transforms a copy of poly first, so the caller's polygon stays unchanged.
        /// </summary>
        internal Solid ConstructPrismoid(Poly3 poly, int fieldType, Matrix4 transMatrix)
        {
            try
            {
                var polyLocal = new Poly3(poly);
                polyLocal.Transform(transMatrix);
                return ConstructPrismoid(polyLocal, fieldType);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the scene children once; a node that already has children is left as it is. With
        /// variable row distances or an empty grid, only the area block is shown. Otherwise every
        /// module, tray and area surface is built in grid-local coordinates, and the group
        /// transform then places them in the world.
        /// </summary>
        internal virtual void CreateMeshVisualization()
        {
            var props = Props;
            if (props == null || visualizationObject == null || visualizationObject.ChildCount > 0)
                return;

            var xAxisCount = props.Grid.FieldCountX;
            var yAxisCount = props.Grid.FieldCountY;

            if (props.Grid.GetVariableRowDistsInWC() != null || (xAxisCount == 0 || yAxisCount == 0))
            {
                var block = CreateBlock(props);
                if (block != null)
                    visualizationObject.AddChild(block);
                return;
            }

            SolarPlants.TryLoadFlatModuleObjects();
            gridExtentSet.Clear();
            Matrix4 flipDir = null;
            // When the default Y direction is off, modules and trays are turned 90 degrees about Z
            // before they are moved to their field point.
            if (!props.DefaultDirY)
                flipDir = Matrix4.RotationZ(Math.PI/2.0);

            for (var i = 0; i < xAxisCount; i++)
            {
                for (var j = 0; j < yAxisCount; j++)
                {
                    if (props.Grid.Fields[i, j].IgnoreField || !props.Grid.Fields[i, j].PlaceModule)
                        continue;

                    var currFieldPos = props.Grid.GetGridFieldPoint(i, j);
                    // Module types ending in "BL" use the second module template; each placement
                    // clones its template.
                    var solarModule = (props.ModuleType.EndsWith("BL"))
                        ? (ISceneNode) SolarPlants.moduleViewBL.Clone()
                        : (ISceneNode) SolarPlants.moduleView.Clone();
                    var gridExtent = (V2DObjectList) SolarPlants.moduleV2DObjects.Clone();
                    if (flipDir != null)
                    {
                        solarModule.LocalTransform.Transform(flipDir);
                        gridExtent.Transform(flipDir);
                    }
                    // Raised by half the module's box height, so the module rests on the grid
                    // plane rather than being centered in it.
                    solarModule.LocalTransform.Move(currFieldPos.x, currFieldPos.y, 0.5*solarModule.WorldBounds.BoxHeight);
                    gridExtent.Translate(currFieldPos.x, currFieldPos.y);
                    foreach (var v2DObject in gridExtent)
                    {
                        // Outline lines show whether the field can be assigned: module line style
                        // if it can, system line style if not.
                        if (props.Grid.Fields[i, j].IsAssignable)
                            v2DObject.LineProps = props.ModuleLineProps;
                        else
                            v2DObject.LineProps = props.SystemLineProps;
                    }
                    visualizationObject.AddChild(solarModule);
                    gridExtentSet.AddRange(gridExtent);
                }
            }

            // Nodes lie between fields, so each axis has one more node than fields, hence <= in
            // both loops.
            for (var i = 0; i <= xAxisCount; i++)
            {
                for (var j = 0; j <= yAxisCount; j++)
                {
                    if (!props.Grid.Nodes[i, j].PlaceAnyTray)
                        continue;

                    var currFieldPos = props.Grid.GetGridNodePoint(i, j);
                    var solarModule = (ISceneNode) SolarPlants.trayView.Clone();
                    var gridExtent = (V2DObjectList) SolarPlants.trayV2DObjects.Clone();
                    double currXMove = 0;
                    double currYMove = 0;
                    // Trays are shifted by half their box size toward the inside of the grid. A
                    // later flag overrides an earlier one on the same axis: end over start, right
                    // over left.
                    if (props.Grid.Nodes[i, j].PlaceEndTrayAtStart)
                        currYMove = solarModule.WorldBounds.BoxDepth*0.5;
                    if (props.Grid.Nodes[i, j].PlaceEndTrayAtEnd)
                        currYMove = -solarModule.WorldBounds.BoxDepth*0.5;
                    if (props.Grid.Nodes[i, j].MoveTrayLeft)
                        currXMove = -solarModule.WorldBounds.BoxWidth*0.5;
                    if (props.Grid.Nodes[i, j].MoveTrayRight)
                        currXMove = solarModule.WorldBounds.BoxWidth*0.5;
                    if (!currXMove.NearZero() || !currYMove.NearZero())
                    {
                        solarModule.LocalTransform.Move(currXMove, currYMove, 0);
                        gridExtent.Translate(currXMove, currYMove);
                    }
                    // The flip is applied after the tray offset, so the offset turns with the
                    // tray.
                    if (flipDir != null)
                    {
                        solarModule.LocalTransform.Transform(flipDir);
                        gridExtent.Transform(flipDir);
                    }
                    solarModule.LocalTransform.Move(currFieldPos.x, currFieldPos.y,
                        0.5*solarModule.WorldBounds.BoxHeight);
                    gridExtent.Translate(currFieldPos.x, currFieldPos.y);
                    visualizationObject.AddChild(solarModule);
                    gridExtentSet.AddRange(gridExtent);
                }
            }

            // add profile axis
            if (props.Grid.ProfileAxes != null)
            {
                foreach (var line3 in props.Grid.ProfileAxes)
                {
                    gridExtentSet.Add(new V2DLine(new Line2(line3), LineProperties.Default,
                        V2DObjectBehaviorFlags.IsSelectable | V2DObjectBehaviorFlags.ReactToRedraw));
                }
            }

            for (var i = 0; i < props.Contour.Contours.Count; i++)
            {
                // Inverse of the grid placement: contours in world coordinates are brought into
                // grid-local coordinates, like the modules.
                var isoTrans = new Matrix4(props.Grid.LocalToWorldTransformation);
                isoTrans = isoTrans.Inverse();

                if (!props.Contour.ContourIsHole(i))
                {
                    var mainSolid = new Solid();
                    // Is2DPoly returns true when the z values vary. Such contours become a
                    // two-sided prismoid; level ones become a thin box with holes at the plane
                    // distance plus 0.001. In both cases the surface is lifted 0.001, so that it
                    // does not share a plane with the contour drawing.
                    if (Is2DPoly(props.Contour[i].Points))
                    {
                        mainSolid = ConstructPrismoid(props.Contour[i], 0, isoTrans);
                        mainSolid?.Translate(0.0, 0.0, 0.001);
                    }
                    else
                    {
                        var mainPlane = props.Contour.GetPolygonPlane();
                        var polyList = new Poly2List(props.Contour.Contours);
                        mainSolid.PolyBoxWithHoles(polyList, mainPlane.D + 0.001, 0.001);
                        mainSolid.Transform(isoTrans);
                    }
                    if (mainSolid != null)
                    {
                        var surfaceObj = mainSolid.VisualizationObject(visualizationMaterials);
                        // The surface is forced to plain opaque blue without texture.
                        if (surfaceObj.Material != null)
                        {
                            var r = Color.Blue.R/(double) 255;
                            var g = Color.Blue.G/(double) 255;
                            var b = Color.Blue.B/(double) 255;
                            surfaceObj.Material.BaseColor = new Color4(r, g, b);
                            surfaceObj.Material.BaseTexture = null;
                            surfaceObj.Material.Transparency = 0.0;
                        }
                        visualizationObject.AddChild(surfaceObj);
                    }
                }
            }

            // Children were built in grid-local coordinates; this transform, and the same one on
            // the 2D outlines, place them in the world.
            visualizationObject.TransformControl.SetTransform(props.Grid.LocalToWorldTransformation);
            gridExtentSet.Transform(props.Grid.LocalToWorldTransformation);
            if (AreaRebuilded != null)
                AreaRebuilded(this, new EventArgs());
        }

        /// <summary>
        /// Single surface shown when no module layout is drawn. A clockwise first contour is
        /// reversed in place, so the stored contour is counter-clockwise afterwards.
        /// </summary>
        private ISceneNode CreateBlock(SolarAreaProperties props)
        {
            if (props.Contour[0].Winding == Util.WindingRule.Clockwise)
                props.Contour[0].Revert();

            Solid contourSolid;
            if (Is2DPoly(props.Contour[0].Points))
            {
                contourSolid = ConstructPrismoid(props.Contour[0], 0);
                if (contourSolid == null)
                    return null;
                contourSolid.Translate(0.0, 0.0, 0.001);
            }
            else
            {
                var contourPlane = props.Contour.GetPolygonPlane();
                var polyList = new Poly2List(props.Contour.Contours);
                contourSolid = new Solid();
                contourSolid.PolyBoxWithHoles(polyList, contourPlane.D + 0.001, 0.001);
            }

            var sceneNode = contourSolid.VisualizationObject(visualizationMaterials);
            if (sceneNode.Material != null)
            {
                var r = Color.Blue.R/(double) 255;
                var g = Color.Blue.G/(double) 255;
                var b = Color.Blue.B/(double) 255;
                sceneNode.Material.BaseColor = new Color4(r, g, b);
                sceneNode.Material.BaseTexture = null;
                sceneNode.Material.Transparency = 0.0;
            }
            return sceneNode;
        }

        /// <summary>
        /// True when any point's z differs from the first point's z by more than 1e-6; empty and
        /// single-point lists give false.
        /// </summary>
        private static bool Is2DPoly(Vector3List points)
        {
            for (var i = 1; i < points.Count; i++)
            {
                if (Math.Abs(points[i].z - points[0].z) > 1e-6)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Sweeps the profile along each grid profile axis and adds the results as gray, opaque
        /// solids. Nothing is added without axes. An empty material list first gets the flex
        /// back-surface material.
        /// </summary>
        private void CreateModulesVisualization()
        {
            var props = Props;
            if (props == null || visualizationObject == null)
                return;
            if (props.Grid.ProfileAxes == null || props.Grid.ProfileAxes.Count == 0)
                return;

            SolarPlants.TryInitializeFlatAreaMaterial();
            if (visualizationMaterials.Count == 0)
                visualizationMaterials.Add(SolarPlants.flexBackSurfaceMaterial);
            var solidSet = new SolidCollList();
            foreach (var currAxis in props.Grid.ProfileAxes)
            {
                var newSolid = CreateSolidFromAxis(currAxis);
                if (newSolid != null)
                    solidSet.Add(newSolid);
            }

            foreach (var ifSolid in solidSet)
            {
                var displayColor = Color.Gray;
                var surfaceObj = ifSolid.VisualizationObject(visualizationMaterials);
                if (surfaceObj.Material != null)
                {
                    var r = displayColor.R/(double) 255;
                    var g = displayColor.G/(double) 255;
                    var b = displayColor.B/(double) 255;
                    surfaceObj.Material.BaseColor = new Color4(r, g, b);
                    surfaceObj.Material.BaseTexture = null;
                    surfaceObj.Material.Transparency = 0.0;
                }
                visualizationObject.AddChild(surfaceObj);
            }
        }

        /// <summary>
        /// Returns null for a missing or zero-length axis, a missing profile or an invalid shape.
        /// The profile is turned upright about X; for axes that are not vertical in X (p1.x
        /// differing from p2.x by more than 1e-5) it is also turned 90 degrees about Z, so it
        /// stands across the sweep direction.
        /// </summary>
        private Solid CreateSolidFromAxis(Line3 axis)
        {
            if (axis == null || axis.Length.NearZero())
                return null;
            if (SolarPlants.flatAreaProfile == null)
                return null;
            var vertical = axis.p1.x.NearEqual(axis.p2.x, 1e-5);
            var shape = SolarPlants.flatAreaProfile.GetPoly3(true, Util.WindingRule.CCW);
            if (shape == null || !shape.IsValid)
                return null;
            shape.Rotate(Vector3.zeroVector, Vector3.unitX, -Math.PI/2.0);

            if (!vertical)
                shape.Rotate(Vector3.zeroVector, Vector3.unitZ, Math.PI/2.0);

            // Both axis endpoints are raised to half the profile height. This writes into the
            // Line3 passed in, so the grid's profile axis keeps this z value.
            var moveHeight = 0.5*shape.GetBBox().Height;
            axis.p1.z = moveHeight;
            axis.p2.z = moveHeight;

            shape.Translate(axis.p1);
            var mySkeleton = new Solid();
            // The profile, moved to the start point, is swept along the full axis vector.
            mySkeleton.Sweep(shape, axis.p2 - axis.p1, 0, 0, 0);
            return mySkeleton;
        }

        /// <summary>
        /// Angle in radians of the element's transformed -X direction plus the rotation of the
        /// first north arrow found on the foil shell, or 0 without one. With an identity transform
        /// and no arrow rotation, -X is (-1, 0), so atan2 gives pi.
        /// </summary>
        internal double GetFoilNorthRotation()
        {
            double retVal = 0;
            var foilShell = Document.FoilShell;
            foreach (var northArrowCandidate in ((BGroup) foilShell).BaseObjectList)
            {
                if (northArrowCandidate is BNorthArrow)
                {
                    var props = northArrowCandidate.Properties.GetTypedObject(typeof(NorthArrowProperties))
                        as NorthArrowProperties;
                    if (props != null)
                    {
                        retVal = props.Rotation;
                        break;
                    }
                }
            }

            var matrix = Transformation.Matrix.GetMatrix34();
            var minusXDirection = matrix.MultNormal(new Vector3(-1, 0, 0));
            var trueNorth = Math.Atan2(minusXDirection.y, minusXDirection.x) + retVal;
            return trueNorth;
        }

        /// <summary>
        /// Rounds the north rotation to whole degrees and names it only at exact multiples of 45
        /// from 0 to 315. For example, pi gives 180 and the north text, while 360, negative values
        /// or 44 fall through to the plain degree format.
        /// </summary>
        internal string GetDegreeText()
        {
            var degree = Util.RoundToInt(Util.RadiansToDegrees(GetFoilNorthRotation()));
            if (degree == 0)
                return degree + Resources.Strings.strDegreesSouth;

            if (degree == 45)
                return degree + Resources.Strings.strDegreesSouthEast;

            if (degree == 90)
                return degree + Resources.Strings.strDegreesEast;

            if (degree == 135)
                return degree + Resources.Strings.strDegreesNorthEast;

            if (degree == 180)
                return degree + Resources.Strings.strDegreesNorth;

            if (degree == 225)
                return degree + Resources.Strings.strDegreesNorthWest;

            if (degree == 270)
                return degree + Resources.Strings.strDegreesWest;

            if (degree == 315)
                return degree + Resources.Strings.strDegreesSouthWest;

            return String.Format(Resources.Strings.strDegrees, degree);
        }

        /// <summary>
        /// Solid of the first contour, lifted 0.002, above the 0.001 used for the display surfaces;
        /// null without Props or when construction fails.
        /// </summary>
        public Solid CreateSolid()
        {
            var props = Props;
            if (props == null)
                return null;
            var retval = ConstructPrismoid(props.Contour[0], 0);
            retval?.Translate(0.0, 0.0, 0.002);
            return retval;
        }

        /// <summary>
        /// Builds tooltip text with &lt;br/&gt; breaks. Plant details appear only when modules are
        /// counted and the plant properties are flat roof properties.
        /// </summary>
        public override ObjectToolTipInfo GetToolTipInfo()
        {
            var ti = new ObjectToolTipInfo();
            var sb = new StringBuilder(GetToolTipInfoObjectText());
            sb.Append(",<br/>");
            sb.Append((objectFoil != null) ? objectFoil.NameExtended : "Error - base object without foil reference!");
            var props = Props;
            if (props != null && props.Grid.ModuleCntCommon > 0)
            {
                var flatProps = IPlantProperties as FlatRoofBaseProperties;
                if (flatProps != null)
                {
                    sb.Append("<br/><br/>");
                    sb.Append(Resources.Strings.strToolTipMountingSystem + props.Grid.PlantTypeName + "<br/>");
                    sb.Append(Resources.Strings.strToolTipModuleType + flatProps.ModuleName + "<br/>");
                    sb.Append(Resources.Strings.strToolTipArea + Math.Round(props.Contour[0].Area, 2) + "m²<br/>");
                    sb.Append(Resources.Strings.strToolTipModulesCount + props.Grid.ModuleCntCommon + "<br/>");
                    sb.Append(Resources.Strings.strToolTipModuleDimension + Math.Round(flatProps.Height, 3) + "m" +
                              " * " +
                              Math.Round(flatProps.Width, 3) + "m" + " * " + Math.Round(flatProps.Depth, 3) + "m<br/>");
                    sb.Append(Resources.Strings.strTooltipModuleNominalPower + flatProps.PeakPower + " Wp" + "<br/>");
                    // Total power in kWp: module count times peak power divided by 1000, so 20
                    // modules of 300 Wp give 6 kWp.
                    sb.Append(Resources.Strings.strToolTipNominalPowerOverall + Math.Round(props.Grid.ModuleCntCommon*flatProps.PeakPower/1000, 2) + " kWp" +
                        "<br/>");
                }
            }
            var activeViewMap = Application.ActiveViewMap;
            // In a 3D view whose active foil differs from this element's foil, a hint to activate
            // the foil is appended.
            if (activeViewMap is ViewMap3D && activeViewMap.ActiveFoil != objectFoil)
            {
                sb.Append(",<br/>");
                sb.Append(Brivelin.CyCore.ResourceHelper.GetString("strHintActivateFoilIn3D"));
            }
            ti.ToolTipText = sb.ToString();
            return ti;
        }

    }
}
