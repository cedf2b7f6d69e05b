/*
 * Defines three types used around roof surfaces: a serializable text object kept as a child of a
 * roof element, whose type names come from string resources; a cursor that overlays the edges of
 * the roof surface above an element as white lines in 3D while a tool is active; and event
 * arguments that carry a Tool. The cursor gathers its state once, in the constructor, by finding
 * the BaseRoofSurface ancestor. Each 3D redraw then clears the overlay and rebuilds it from the
 * stored edge list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyGUI.LayoutGUI;
using Brivelin.CyGUI.LayoutGUI.Nodes;
using Brivelin.CyGUI.Resources;
using Brivelin.CyGUI.Tools;

using Brivelin.CyCore;
using Brivelin.CyCore.Actions;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Commands;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Geometry;
using Brivelin.CyCore.IO;
using Brivelin.CyCore.Resources.Someday;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.Workspaces;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.IO;

using Brivelin.CyNcStruct.Lib3D;

using Brivelin.CyRoof;

using Brivelin.CySolid;

using Brivelin.CyUtil;

using Brivelin.CyVisu.Public;

using Brivelin.CyCore.Server.Transports;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore.Resources;
using Brivelin.CyGUI.Properties;
using Brivelin.CyGUI;
using Brivelin.CyCore.Text;
using Brivelin.CyVisu;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Layout;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// Text element placed as a child of a roof section element, supporting clone, undo-clone and
	/// binary deserialization.
	/// </summary>
	[Serializable]
	public class BRoofSectionText : BChildText
    {
        public BRoofSectionText(Document doc, BaseObject parentObject, IView view, TextProperties properties)
			: base(doc, parentObject, view, properties, true, typeof(BRoofSectionText), 0)
        {
		}

        /// <summary>
        /// Copy constructor used by both Clone and CloneUndo; the base copies the state.
        /// </summary>
        public BRoofSectionText(BRoofSectionText source)
			: base(source)
		{

        }

		/// <summary>
		/// Deserialization constructor needed by the serialization runtime for a [Serializable]
		/// type that is rebuilt from SerializationInfo.
		/// </summary>
		protected BRoofSectionText(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// Builds a detached copy: it gets a new GUID and no parent, so the copy counts as a
        /// separate object that is not yet attached anywhere.
        /// </summary>
        public override object Clone()
        {
			BRoofSectionText clonedObject = new BRoofSectionText(this);
			clonedObject.objectGuid = Guid.NewGuid();
			clonedObject.Parent = null;
			return clonedObject;
        }

        /// <summary>
        /// Undo copies keep the GUID and parent of the source, so the undo snapshot still points to
        /// the same logical object.
        /// </summary>
        public override object CloneUndo()
        {
			return new BRoofSectionText(this);
        }

		/// <summary>
		/// Returns the resource string for the singular, plural or genitive forms; any other case
		/// falls back to the base naming.
		/// </summary>
		public override string GetTypeName(TypeNameCase nameCase)
		{
			switch (nameCase)
			{
				case TypeNameCase.Singular:
					return ResourceHelper.GetString("strRoofSectionTextSingular");
				case TypeNameCase.Plural:
					return ResourceHelper.GetString("strRoofSectionTextPlural");
				case TypeNameCase.Genitive:
					return ResourceHelper.GetString("strRoofSectionTextGenitive");
				default:
					return base.GetTypeName(nameCase);
			}
		}
    }

    /// <summary>
    /// Cursor that, when its object lies under a roof surface, draws that surface's edges during a
    /// tool operation. For flat surfaces it also keeps the transforms into and out of the surface
    /// plane.
    /// </summary>
    public class CursorRoofSurfaceToolConstraint : CursorBaseObject
    {
        /// <summary>
        /// BaseRoofSurface ancestor of the cursor's object; stays null when the object is not an
        /// AECElement or has no such ancestor.
        /// </summary>
        private BaseRoofSurface nullObject = null;
        /// <summary>
        /// World transform of the surface plane; set only for non-curved surfaces, so it is null
        /// for curved ones.
        /// </summary>
        private Matrix34 trans = null;
        private Matrix34 inverseTrans = null;

        /// <summary>
        /// Surface edges in world coordinates, filled once in the constructor and redrawn on every
        /// Draw3D.
        /// </summary>
        private Line3List aPointReconstructedList = new Line3List();

        /// <summary>
        /// Collects edges and plane transforms up front. Any exception is caught without logging,
        /// which leaves the fields as far as they were filled, for example edges present but
        /// transforms still null.
        /// </summary>
        public CursorRoofSurfaceToolConstraint(Tool tool, BaseObject baseObject, Vector3 refPoint)
            : base(tool, baseObject, refPoint)
        {
            try
            {
                AECElement element = baseObject as AECElement;
                if (element != null)
                {
                    nullObject = element.FindParent(typeof(BaseRoofSurface)) as BaseRoofSurface;

                    if (nullObject != null)
                    {
                        RayXYZArray arr = nullObject.RoofSurface.GetEdges(true);
                        if (arr != null)
                        {
                            foreach (RayXYZ r in arr.Rays)
                            {
                                aPointReconstructedList.Add(new Line3(r.Org, r.End));
                            }
                        }

                        if (nullObject.RoofSurface.IsCurved == false)
                        {

                            Plane plane = nullObject.RoofSurface.GetPolygonPlane();

                            // The plane gives its inverse matrix directly; inverting that again
                            // gives the forward transform, so both directions are available.
                            inverseTrans = plane.CreateInverseMatrix().GetMatrix34();
                            trans = Matrix34.Invert(inverseTrans);
                        }
                    }
                }
            }
            catch
            {
            }
            
        }

        public override void Draw(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            base.Draw(graphics, viewMap, point);
        }

        /// <summary>
        /// Clears lines and measures before adding them again, so overlays from earlier mouse
        /// positions do not pile up on the visualization object.
        /// </summary>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            base.Draw3D(viewMap, point);

            if (visuObject != null)
            {
                visuObject.Lines3D.Clear();
                visuObject.Measures.Clear();

                DrawNormalConstraints(viewMap, point);

                DrawLinesConstraints(viewMap, point, 0.1);
            }
        }

        /// <summary>
        /// Adds one white segment, two units wide, for each stored edge. Exceptions are swallowed,
        /// so a failed redraw only leaves fewer lines.
        /// </summary>
        private void DrawNormalConstraints(IViewMapGeo viewMap, Vector3 rayPoint)
        {
            try
            {
                Color4 axisColor = new Color4(System.Drawing.Color.White);

                Vector3 systemOrigin = visuObject.TransformControl.GetTransform().Matrix.Origin;


                foreach (Line3 line in aPointReconstructedList)
                {
                    ColoredLine3 coloredLine = new ColoredLine3();
                    coloredLine.Line.p1.CopyValuesFrom(line.p1);
                    coloredLine.Line.p2.CopyValuesFrom(line.p2);

                    // Segments are parented to visuObject, so they are shifted into its local
                    // frame by subtracting its origin; e.g. edge point (5,2,3) with origin (4,0,0)
                    // becomes (1,2,3).
                    coloredLine.Line.p1 -= systemOrigin;
                    coloredLine.Line.p2 -= systemOrigin;

                    // Draws a finite segment, not an infinite line, and keeps it visible above
                    // other scene geometry.
                    coloredLine.Endless = false;
                    coloredLine.StayOnTop = true;
                    coloredLine.ParentNode = visuObject as IGroupNode;

                    coloredLine.Width = 2;

                    visuObject.Lines3D.Add(coloredLine);
                }

            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs only for flat surfaces (trans set) and when the tool is a ToolMove.
        /// </summary>
        private void DrawLinesConstraints(IViewMapGeo viewMap, Vector3 rayPoint, double offset)
        {
            try
            {
                if (this.trans != null)
                {
                    Brivelin.CyCore.Tools.ToolMove toolMove = this.tool as Brivelin.CyCore.Tools.ToolMove;

                    if (toolMove != null)
                    {
                        // Maps the move translation into the surface's local frame as a direction,
                        // so the plane origin is not added.
                        Vector3 matchedValue = this.inverseTrans.MultNormalNotNormalize(toolMove.Translation);
                    }
                }

            }
            catch (System.Exception ex)
            {
            }

        }

        /// <summary>
        /// Adds up to two red measurements, a to b and b to c, skipping either one whose endpoints
        /// are 0.001 or less apart.
        /// </summary>
        private void DrawLines(Vector3 aLine, Vector3 bLine, Vector3 cLine)
        {
            Brivelin.CyVisu.Color4 color = new Brivelin.CyVisu.Color4(System.Drawing.Color.Red);
            Measurement3D measure;
            if (aLine.GetDistanceTo(bLine) > 0.001)
            {
                measure = new Measurement3D();
                measure.TextHeight = 36;
                measure.Color = color;
                measure.Node1 = visuObject;
                measure.Node2 = visuObject;
                measure.Label = "";
                measure.Factor = GlobalConfig.Units[1].GetPresentationValue(1);

                measure.Position1.CopyValuesFrom(aLine);
                measure.Position2.CopyValuesFrom(bLine);

                this.visuObject.Measures.Add(measure);
            }

            if (bLine.GetDistanceTo(cLine) > 0.001)
            {
                measure = new Measurement3D();
                measure.TextHeight = 36;
                measure.Color = color;
                measure.Node1 = visuObject;
                measure.Node2 = visuObject;
                measure.Label = "";
                measure.Factor = GlobalConfig.Units[1].GetPresentationValue(1);

                measure.Position1.CopyValuesFrom(bLine);
                measure.Position2.CopyValuesFrom(cLine);

                this.visuObject.Measures.Add(measure);
            }
        }
    }

    /// <summary>
    /// Event arguments that carry only the tool involved.
    /// </summary>
    public class DormerObjectEventArgs : EventArgs
    {
        public DormerObjectEventArgs()
        {

        }

        public Tool Tool { get; set; }

    }
}
