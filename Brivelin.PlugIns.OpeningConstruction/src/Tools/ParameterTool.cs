/*
 * Interactive tool that places a ParameterObject in a construction view from 3 or 4 picked points.
 * The kinds are raster (two axis nodes and a parameter point), frame (a base point, a point
 * snapped onto the frame contour, and a parameter point) and centered (a centre, two end nodes and
 * a parameter point). TransferPoint records points and switches cursors and constraints between
 * phases. When the last point completes the input, UpdateFilling maps the points to raster nodes,
 * validates them with CheckNodes, fills the shared ParameterProperties and inserts the object; the
 * tool then resets for the next parameter whether or not an object was inserted. Finish and
 * OnKeyDown restore the start state whenever the point count falls back to zero.
 */
using System;
using System.Windows.Forms;

using Brivelin.CyAEC.Architecture;
using Brivelin.CyAEC.Elements.OpeningConstruction;

using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;

using Brivelin.CyCore;
using Brivelin.CyCore.Undos;

using Brivelin.CyCore.Collections;

using Brivelin.CyUtil;
using Brivelin.CyCore.CoordinateSystems;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PlugIns.OpeningConstruction.Objects;
using Brivelin.CyGUI;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.PlugIns.OpeningConstruction.Tools
{
    public class ParameterTool : ToolNPoints
    {
        /// <summary>
        /// Crosshair cursor restored at each start of input.
        /// </summary>
        private readonly CursorStandard m_oDefaultCursor;
        /// <summary>
        /// The only constraint while axis points are picked; it is cleared before the special
        /// picking phases and pushed back on every reset.
        /// </summary>
        private readonly ConstructionRasterToolConstraint m_oRasterToolConstraint;
        /// <summary>
        /// One properties object reused for every parameter this tool creates; UpdateFilling
        /// overwrites its values before each insertion.
        /// </summary>
        private readonly ParameterProperties m_oParameterProperties;
        
        public ParameterTool(Document doc, BViewConstruction viewFoil, int numberOfPoints, bool frame)
            : base(doc, viewFoil, ResourceHelper.GetString("strParameterObject"), null, Tool.ExclusiveMode.Exclusive, numberOfPoints)
        {
            if (viewFoil == null)
                throw new BaseArgumentNullException("viewFoil");

            // Three points give a raster or frame parameter, depending on frame; four give a
            // centered one; any other count throws.
            if (numberOfPoints == 3)
                m_oParameterProperties = new ParameterProperties(viewFoil.Construction, frame ? ParameterBaseObjectSubType.Frame : ParameterBaseObjectSubType.Raster);
            else if (numberOfPoints == 4)
                m_oParameterProperties = new ParameterProperties(viewFoil.Construction, ParameterBaseObjectSubType.Centered);
            else
                throw new BaseNotSupportedException("The 'ParameterTool' only works for with 3 or 4 points.");
            
            m_oRasterToolConstraint = new ConstructionRasterToolConstraint(viewFoil);
            ToolConstraintStack.Push(m_oRasterToolConstraint);

            // Use the existing cursor if it is a 'CursorStandard' or create a new one. 
            m_oDefaultCursor = cursor as CursorStandard;
            if (m_oDefaultCursor != null)
                m_oDefaultCursor.TypeOfCursor = CursorStandard.CursorType.Crosshair;
            else
                m_oDefaultCursor = new CursorStandard(this, CursorStandard.CursorType.Crosshair);
            cursor = m_oDefaultCursor;
        }

        public override BasePropertiesCollList Properties
        {
            get
            {
                // A new list is built per call, but it always holds the same shared properties
                // object.
                BasePropertiesCollList list = new BasePropertiesCollList();
                list.Add(m_oParameterProperties);
                return list;
            }
        }

        public override Tool.Result Finish(bool aborted)
        {
            Tool.Result result = base.Finish(aborted);
            // When the base finish leaves no points, the tool returns to its start state:
            // crosshair cursor and the raster constraint as the only constraint.
            if (Count == 0)
            {
                cursor = m_oDefaultCursor;
                ToolConstraintStack.Clear();
                ToolConstraintStack.Push(m_oRasterToolConstraint);
            }
            return result;
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            // A point nearly equal to the previous one is ignored and input continues, so a
            // repeated click at the same spot adds no duplicate point.
            if (Points.Count > 0)
            {
                if (point.NearEqual(Points[Points.Count - 1]))
                    return Tool.Result.Continue;
            }

            // The tool finish automatically if all requested points are placed. In this case we have to prepare for the next creation.
            if (base.TransferPoint(point) == Tool.Result.Complete)
            {
                // On completion the parameter is created first. Then points and count are reset,
                // and the start cursor and raster constraint are restored for the next parameter.
                UpdateFilling();
                Points.Clear();
                Count = 0;
                ToolConstraintStack.Push(m_oRasterToolConstraint);
                cursor = m_oDefaultCursor;
            }
            else if (Points.Count == NumberOfPoints - 1) // The second to last point is set. The last one is a parameter set.
            {
                // Before the final point, all constraints are dropped and the parameter-placing
                // cursor is shown: after the second point for a 3-point tool, after the third for
                // a 4-point tool.
                ToolConstraintStack.Clear();
                cursor = new CursorPlaceParameter(this);
            }
            else if (m_oParameterProperties.BaseObjectSubType == ParameterBaseObjectSubType.Frame && Count == 1)
            {
                // For a frame parameter, after the base point the frame-picking cursor is shown
                // without constraints.
                ToolConstraintStack.Clear();
                cursor = new CursorPickFrame(this);
            }

            // Once a frame parameter's second point is placed, its x and y are replaced by the
            // point GetNearestPoint returns for the construction frame's contour points. On
            // completion the points were already cleared and Count is 0, so this step does not run
            // then.
            if (m_oParameterProperties.BaseObjectSubType == ParameterBaseObjectSubType.Frame && Count == 2)
            {
                BViewConstruction viewC = startViewMap.ViewFoil as BViewConstruction;
                if (viewC != null)
                {
                    // Get nearest point on curve
                    Vector2 toCheck = new Vector2(Points[1]);
                    Vector2 tPoint = viewC.Construction.Frame.Shape.Contour.Points.GetNearestPoint(toCheck);
                    Points[1].x = tPoint.x;
                    Points[1].y = tPoint.y;
                }
            }
            
            return 0;
        }

        public override void SetStatusbarText()
        {
            string point;
            // The prompt depends on the subtype and on how many points are placed, and is prefixed
            // with the subtype's name; a centered tool with Count 2, for example, asks for the
            // second variable axis. Unknown subtypes use the base text.
            switch (m_oParameterProperties.BaseObjectSubType)
            {
                case ParameterBaseObjectSubType.Raster:
                     // 0, 1:  Set the base/end reference points, 
                    if (Count == 0)
                        point = ResourceHelper.GetString("strStatusFixAxis");
                    else if (Count == 1)
                        point = ResourceHelper.GetString("strStatusVarAxis");
                    else // 2
                        point = ResourceHelper.GetString("strStatusPlaceParameter");
                    Brivelin.CyCore.Application.StatusbarText = string.Format("{0}: {1}", ResourceHelper.GetString("strParameterRaster"), point);
                    break;
                case ParameterBaseObjectSubType.Centered:              
                     // 0, 1, 2:  Set the center/end/end reference points, 
                    if (Count == 0)
                        point = ResourceHelper.GetString("strStatusCenterAxis");
                    else if (Count == 1)
                        point = ResourceHelper.GetString("strStatus1stVarAxis");
                    else if (Count == 2)
                        point = ResourceHelper.GetString("strStatus2ndVarAxis");
                    else // 3
                        point = ResourceHelper.GetString("strStatusPlaceParameter");
                    Brivelin.CyCore.Application.StatusbarText = string.Format("{0}: {1}", ResourceHelper.GetString("strParameterCentered"), point);
                    break;
                case ParameterBaseObjectSubType.Frame:
                    // 0, 1: Set the base/opening reference points, 
                    if (Count == 0)
                        point = ResourceHelper.GetString("strStatusFixAxis");
                    else if (Count == 1)
                        point = ResourceHelper.GetString("strStatusPickFrame");
                    else // 2:
                        point = ResourceHelper.GetString("strStatusPlaceParameter");
                    Brivelin.CyCore.Application.StatusbarText = string.Format("{0}: {1}", ResourceHelper.GetString("strParameterFrame"), point);
                    break;
                default:
                    base.SetStatusbarText();
                    break;
            }
        }

        /// <summary>
        /// Overload KeyDown method to handle keys.
        /// </summary>
        public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            // Same reset as in Finish, applied after the base has handled the key if that leaves
            // no points.
            Tool.Result result = base.OnKeyDown(sender, e, viewMap);
            if (Count == 0)
            {
                cursor = m_oDefaultCursor;
                ToolConstraintStack.Clear();
                ToolConstraintStack.Push(m_oRasterToolConstraint);
            }
            return result;
        }

        /// <summary>
        /// Creates the parameter object from the placed points. It returns without action unless
        /// the current view manager is a view-specific 2D one, the foil is a construction view
        /// containing a RasterObject, and all points are placed.
        /// </summary>
        private void UpdateFilling()
        {
            ViewMan2D viewMan = currentViewMap.ViewMan as ViewMan2D;
            if (viewMan == null || !viewMan.PrefersViewSpecific)
                return;

            BViewConstruction viewConstruction = foil as BViewConstruction;
            if (viewConstruction == null)
                return;

            RasterObject rasterObj = null;
            // The first RasterObject in the view supplies the raster nodes.
            foreach (IBaseObject baseObject in viewConstruction.BaseObjectList)
            {
                rasterObj = baseObject as RasterObject;
                if (rasterObj != null)
                    break;
            }

            if (rasterObj == null)
                return;

            if (Points.Count < NumberOfPoints)
                return;

            // Nodes are looked up for the first two points. A frame parameter may lack the second
            // node, since that point was snapped onto the frame rather than onto the raster.
            RasterNode actualNode1 = rasterObj.RasterReference.GetRasterNode(new Vector2(Points[0]));
            RasterNode actualNode2 = rasterObj.RasterReference.GetRasterNode(new Vector2(Points[1]));
            if (actualNode1 == null || (m_oParameterProperties.BaseObjectSubType != ParameterBaseObjectSubType.Frame && actualNode2 == null))
                return;

            RasterNode actualNode3 = null;
            // Only a centered parameter uses a third node.
            if (m_oParameterProperties.BaseObjectSubType == ParameterBaseObjectSubType.Centered && Points.Count >= 3)
            {
                actualNode3 = rasterObj.RasterReference.GetRasterNode(new Vector2(Points[2]));
            }

            if (CheckNodes(actualNode1, actualNode2, actualNode3))
            {
                // First copy the values.
                m_oParameterProperties.Parameter.Node0.CopyValuesFrom(actualNode1);
                // Node1 is copied only when a node was found, so a frame parameter without one
                // keeps whatever Node1 held before.
                if (actualNode2 != null)
                    m_oParameterProperties.Parameter.Node1.CopyValuesFrom(actualNode2);
                if (actualNode3 != null && m_oParameterProperties.Parameter.Node2 != null)
                    m_oParameterProperties.Parameter.Node2.CopyValuesFrom(actualNode3);

                // Then determine the distance from the line between node1 & node2 to the last point of the station line.
                Line2 rasterLine = new Line2(Points[0].x, Points[0].y, Points[1].x, Points[1].y);
                m_oParameterProperties.Parameter.Distance = -rasterLine.GetDistanceTo(new Vector2(Points[NumberOfPoints - 1]));
                // Distance is measured to the last point, index 2 for three points or 3 for four,
                // and stored with its sign flipped; Length is that of the segment from the first
                // to the second point.
                m_oParameterProperties.Parameter.Length = rasterLine.Length;

                ParameterFrame frameParameter = m_oParameterProperties.Parameter as ParameterFrame;
                if (frameParameter != null)
                {
                    // For a frame parameter, the snapped frame point and the raster's width and
                    // height are stored as references.
                    frameParameter.FramePos.x = Points[1].x;
                    frameParameter.FramePos.y = Points[1].y;

                    frameParameter.RefSize.x = rasterObj.Raster.Width;
                    frameParameter.RefSize.y = rasterObj.Raster.Height;
                }

                // A zero-length reference segment shows an error and creates nothing; the
                // properties keep the values already copied.
                if (Util.NearZero(m_oParameterProperties.Parameter.Length))
                {
                    MessageBox.Show(ResourceHelper.GetString("msgParameterZeroLength"), ResourceHelper.GetString("msgCaptionError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                ParameterObject newPObj = new ParameterObject(document, m_oParameterProperties);
                // View-specific view managers are disabled during the insertion. The finally block
                // re-enables them only if this call disabled them, even when insertion throws.
                bool wasDisabled = document.DisableAllViewMans(ViewManEnableToggleFlags.ViewSpecific);
                try
                {
                    document.InsertExclusively(newPObj, currentViewMap, undoText);
                }
                finally
                {
                    if (wasDisabled)
                        document.EnableAllViewMans(true);
                }
            }
        }

        /// <summary>
        /// Validates the picked nodes per subtype and shows an error message for equal or diagonal
        /// picks. Missing nodes return false silently, as does an unknown subtype.
        /// </summary>
        bool CheckNodes(RasterNode rNode1, RasterNode rNode2, RasterNode rNode3)
        {
            switch (m_oParameterProperties.BaseObjectSubType)
            {
                case ParameterBaseObjectSubType.Raster:
                    if (rNode1 == null || rNode2 == null)
                        return false;
                    if (rNode1 == rNode2)
                    {
                        MessageBox.Show(ResourceHelper.GetString("msgParameterEqualNodes"), ResourceHelper.GetString("msgCaptionError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    // Raster nodes must lie on one raster line, so they pass if they share NodeX
                    // or NodeY: nodes (1,2) and (3,2) pass, while (1,2) and (3,4) are rejected as
                    // diagonal.
                    if (rNode1.NodeX != rNode2.NodeX && rNode1.NodeY != rNode2.NodeY)
                    {
                        MessageBox.Show(ResourceHelper.GetString("msgParameterDiagonal"), ResourceHelper.GetString("msgCaptionError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    break;
                case ParameterBaseObjectSubType.Centered:
                    if (rNode1 == null || rNode2 == null || rNode3 == null)
                        return false;

                    if (rNode1 == rNode2 || rNode1 == rNode3 || rNode2 == rNode3)
                    {
                        MessageBox.Show(ResourceHelper.GetString("msgParameterEqualNodes"), ResourceHelper.GetString("msgCaptionError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    // Centered nodes pass when all three share NodeX, or else all three share
                    // NodeY. Nodes (1,1), (1,2) and (2,2) differ in both and are rejected.
                    if (rNode1.NodeX != rNode2.NodeX || rNode1.NodeX != rNode3.NodeX)
                    {
                        if (rNode1.NodeY != rNode2.NodeY || rNode1.NodeY != rNode3.NodeY)
                        {
                            MessageBox.Show(ResourceHelper.GetString("msgParameterDiagonal"), ResourceHelper.GetString("msgCaptionError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    break;
                case ParameterBaseObjectSubType.Frame:
                    // Frame parameters are checked on the raw points rather than on nodes: the two
                    // points must differ and be aligned horizontally or vertically within
                    // tolerance.
                    if (Points[0].NearEqual(Points[1]))
                    {
                        MessageBox.Show(ResourceHelper.GetString("msgParameterEqualNodes"), ResourceHelper.GetString("msgCaptionError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    if (!(Util.NearEqual(Points[0].x, Points[1].x) || Util.NearEqual(Points[0].y, Points[1].y)))
                    {
                        MessageBox.Show(ResourceHelper.GetString("msgParameterDiagonal"), ResourceHelper.GetString("msgCaptionError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    break;
                default:
                    return false;
            }
            return true;
        }
    }
}
