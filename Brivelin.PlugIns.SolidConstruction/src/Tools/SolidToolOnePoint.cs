/*
 * Places a solid or a subtraction solid with one click. The constructor picks the property list
 * for the element type and primitive, adds a default entry if that list is empty, and builds a
 * SolidCursor preview from it. Each click clones the cursor's element, moves the clone to the
 * picked point, builds its geometry and inserts it into the document. When the tool's property
 * dialog closes with OK, the cursor's geometry is rebuilt so the preview shows the new values.
 */
using System;
using Brivelin.CyCore.Tools;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyCore.Collections;
using Brivelin.CySolid.Csg;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyAEC.Elements;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore.Cursors;

namespace Brivelin.PlugIns.SolidConstruction.Tools
{
    //*****************************************************************************
    /// <summary>
    /// Tool to create basic 3D-Solid-Objects with one point.
    /// </summary>
    public class SolidToolOnePoint : ToolOnePoint
    {
        /// <summary>
        /// Chooses between subtraction and construction for every property lookup and clone in this
        /// tool.
        /// </summary>
        readonly bool createSubtraction;

        //*****************************************************************************
        /// <summary>
        /// Initializes a new instance of the <see cref="SolidToolOnePoint"/> class.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="foil">The foil.</param>
        /// <param name="primitiveType">Type of the primitive.</param>
        public SolidToolOnePoint(Document doc, BFoil foil, PrimitiveType primitiveType, bool createSubtraction)
            : base(doc, foil, SolidConstruction.GetGeneralPrimitiveName(primitiveType))
        {
            // Points are not held to the working plane, and snapping uses bounding-box points of
            // existing objects.
            this.RestrictToWorkingPlane = false;
            this.AdjustAtObjectFlags = SnapOnObjectFlags.BoundaryBoxPoint;
            this.createSubtraction = createSubtraction;
            BasePropertiesCollList bpLst;
            if (this.createSubtraction)
            {
                // Default subtraction properties are added when the list is empty, so the cursor
                // always gets at least one entry.
                bpLst = Application.BaseProps.FindBasePropertiesList(typeof(BaseSolidSubtraction), (int)primitiveType);
                if (bpLst.Count == 0)
                    bpLst.Add(new Brivelin.CyAEC.Elements.SolidConstruction.SolidSubtractionProperties(primitiveType));
            }
            else
            {
                bpLst = Application.BaseProps.FindBasePropertiesList(typeof(BaseSolidConstruction), (int)primitiveType);
                if (bpLst.Count == 0)
                    bpLst.Add(new Brivelin.CyAEC.Elements.SolidConstruction.SolidConstructionProperties(primitiveType));
            }
            // The preview is updated before it is stored as the tool's cursor.
            SolidCursor cursor = new SolidCursor(this, bpLst);
            cursor.Update();
            this.cursor = cursor;
        }

        //*****************************************************************************
        /// <summary>
        /// Gets the properties.
        /// </summary>
        public override BasePropertiesCollList Properties
        {
            get
            {
                SolidCursor cursor = this.cursor as SolidCursor;
                // The dialog edits the cursor element's own properties; without a SolidCursor
                // there are none.
                if (cursor != null) return cursor.SolidElement.Properties;
                return null;
            }
        }

        //*****************************************************************************
        /// <summary>
        /// Transfers the point.
        /// </summary>
        /// <param name="point">Point.</param>
        protected override Result TransferPoint(Vector3 point)
        {
            // The base result is ignored; this method returns Cancel only when there is no
            // SolidCursor, and OK otherwise.
            base.TransferPoint(point);
            SolidCursor cursor = this.cursor as SolidCursor;
            if (cursor == null) return Result.Cancel;

            IBounds e = cursor.SolidElement.Solids.GetBounds();
            double zOffset = 0;
            // Outside a section view the point is raised by half the preview bounds' height.
            // Example: BoxMin.z 0 and BoxMax.z 3 give zOffset 1.5, so z 10 plus offset becomes
            // 11.5.
            if (!(this.currentViewMap.ViewMan is ViewManSection)) zOffset = 0.5 * (e.BoxMax.z - e.BoxMin.z);
            Vector3 newP = point + this.ToggleOffset;
            newP.z += zOffset;

            BConstructionalElement solidObject;
            if (this.createSubtraction)
            {
                // A clone is inserted so the cursor keeps its own element for the next click.
                BaseSolidSubtraction solidSub = (BaseSolidSubtraction)cursor.SolidElement.Clone();
                solidSub.CreateVisuMaterials();
                solidObject = solidSub;

            }
            else
            {
                BaseSolidConstruction solidConstruction = (BaseSolidConstruction)cursor.SolidElement.Clone();
                solidConstruction.CreateVisuMaterials();
                solidObject = solidConstruction;
            }
            // The clone is moved to the adjusted point.
            solidObject.Move(newP, false);

            // Geometry is built before insertion, under the tool's undo text.
            solidObject.ConstructSolidGeometry();
            document.Insert(solidObject, foil, undoText);
            return Result.OK;
        }

        //*****************************************************************************
        /// <summary>
        /// Called after properties have been changed by the current tool's property dialog.
        /// </summary>
        /// <param name="caseID">The case ID.</param>
        /// <param name="e">The event argument.</param>
        public override void OnPropertiesChanged(int caseID, Brivelin.CyUtil.Windows.Forms.DialogEventArgs e)
        {
            // Only an OK result rebuilds the preview; a cancelled dialog leaves it as it was.
            if (e.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                SolidCursor cursor = this.cursor as SolidCursor;
                if (cursor != null)
                {
                    cursor.SolidElement.ConstructSolidGeometry();
                    cursor.Update();
                }
            }
        }
    }
}
