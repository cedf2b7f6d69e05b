using System;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CySolid.Csg;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyAEC.Elements;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.SolidConstruction.Tools
{
    //*****************************************************************************
    /// <summary>
	/// Tool to inherit an existing 2d Object, altern it and construct it to a 3D Object
    /// </summary>
    public class SolidToolPolygon : ToolPolygon
    {
        /// <summary>
        /// Shared extrusion properties; FinishTool writes the drawn outline into the root extrusion
        /// node of this list.
        /// </summary>
        readonly BasePropertiesCollList properties;

        /// <summary>
        /// Plane the polygon lies in, taken from picked data or from the polygon itself. Once set,
        /// it is never cleared.
        /// </summary>
        Plane referencePlane;

        /// <summary>
        /// Set when an existing 3D polygon is picked; TransferObject then reports Finish without
        /// calling base.TransferObject.
        /// </summary>
        Poly3 referencePoly;

        #region SolidToolPolygon

        //*****************************************************************************
        /// <summary>
        /// Initializes a new instance of the <see cref="SolidToolPolygon"/> class.
        /// </summary>
        /// <param name="doc">The document the tool belongs to.</param>
        /// <param name="foil">The foil the tool belongs to.</param>
        public SolidToolPolygon(Document doc, BFoil foil)
            : base(doc, foil, SolidConstruction.GetGeneralPrimitiveName(PrimitiveType.Extrusion), null, ExclusiveMode.NoExclusive, ToolPolygon.PolyType.Create2D)
        {
            this.RestrictToWorkingPlane = false;
            properties = Application.BaseProps.FindBasePropertiesList(typeof(BaseSolidConstruction), (int)PrimitiveType.Extrusion);
            if (this.properties.Count == 0)
                this.properties.Add(new Brivelin.CyAEC.Elements.SolidConstruction.SolidConstructionProperties(PrimitiveType.Extrusion));
            CreateDefaultCursor(true);
        }
        #endregion SolidToolPolygon

        #region Properties

        /// <summary>
        /// Gets the reference plane.
        /// </summary>
        public Plane ReferencePlane
        {
            get { return this.referencePlane; }
        }

		/// <summary>
		/// Gets the tool's BasePropertiesCollList
		/// </summary>
        public override BasePropertiesCollList Properties
        {
            get { return properties; }
        }
        #endregion Properties

        #region Methods

		/// <summary>
		/// Finishes the polygon and creates the solid object
		/// </summary>
		/// <param name="aborted"></param>
		/// <returns></returns>
        public override Tool.Result Finish(bool aborted)
        {
            // The base Finish runs first so the polygon is closed before FinishTool reads it. An
            // aborted finish creates no solid.
            Tool.Result baseResult = base.Finish(aborted);
            if (!aborted && this.Poly.IsValid)
            {
                FinishTool();
                return Tool.Result.Finish;
            }
            return baseResult;
        }

        //*****************************************************************************
        /// <summary>
        /// Transfers a point to the tool.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>The result of the point transfer.</returns>
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            // A solid is only built when the base reports Finish and the polygon is valid; until
            // then the tool keeps collecting points.
            if (base.TransferPoint(point) == Tool.Result.Finish && this.Poly.IsValid)
            {
                FinishTool();
                return Tool.Result.Finish;
            }
            return Tool.Result.OK;
        }

        //*****************************************************************************
        /// <summary>
        /// Called by OnDataReceived to handle tool-specific data.
        /// </summary>
        /// <param name="result">The previous transfer result.</param>
        public override void OnDataReceived(Tool.Result result)
        {
            if (this.resultingObject is Plane)
            {
                referencePlane = this.resultingObject as Plane;
                // A picked plane replaces any earlier constraints, so the following points are
                // projected onto it.
                this.ToolConstraintStack.Clear();
                this.ToolConstraintStack.Push(new ToolConstraintPlane(referencePlane));
            }
            else if (this.resultingObject is Poly3)
            {
                this.referencePoly = this.resultingObject as Poly3;
                if (referencePoly != null)
                {
                    base.Poly.CopyValuesFrom(referencePoly);
                    // The reference plane comes from the polygon's Tag; if the Tag is not a Plane
                    // it becomes null and FinishTool derives the plane from the polygon.
                    referencePlane = referencePoly.Tag as Plane;
                    FinishTool();
                }
            }
            base.OnDataReceived(result);
        }

        //*****************************************************************************
        /// <summary>
        /// Transfer's the curent run-time object to the document.
        /// </summary>
        /// <returns></returns>
        public override Tool.Result TransferObject()
        {
            if (referencePoly != null)
            {
                return Tool.Result.Finish;
            }
            return base.TransferObject();
        }

		//*****************************************************************************
		/// <summary>
		/// Handles all key-down events.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <see cref="T:System.Windows.Forms.KeyEventArgs"/> that contains the event data.</param>
		/// <param name="viewMap">The processed viewmap.</param>
		/// <returns>The result is usually <see cref="T:Brivelin.CyCore.Actions.ActionTool.Result.Ok"/>.</returns>
        public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Tool.Result result = base.OnKeyDown(sender, e, viewMap);
            if (result == Tool.Result.Finish && this.Poly.IsValid)
            {
                FinishTool();
                return Tool.Result.Finish;
            }
            return result;
        }

        private void FinishTool()
        {
            // If the polygon winds against the reference normal it is reverted, so the extrusion
            // always points along referencePlane.Normal.
            if (this.referencePlane != null)
            {
                Plane polygonPlane = base.Poly.GetPolygonPlane();
                if (!this.referencePlane.Normal.NearEqual(polygonPlane.Normal))
                    base.Poly.Revert();
            }
            else
                referencePlane = this.Poly.GetPolygonPlane();

            Brivelin.CyAEC.Elements.SolidConstruction.SolidConstructionProperties solidProps = this.properties.GetTypedObject(typeof(Brivelin.CyAEC.Elements.SolidConstruction.SolidConstructionProperties)) as Brivelin.CyAEC.Elements.SolidConstruction.SolidConstructionProperties;
            if (solidProps == null)
                return;

            CsgNodeExtrusion extru = solidProps.SolidTree.Root as CsgNodeExtrusion;
            if (extru == null)
                return;

            // The polygon is mapped into the plane's local frame, where it lies in XY and can be
            // reduced to a Poly2 by dropping Z.
            Matrix4 mat1 = referencePlane.CreateInverseMatrix();
            // This transforms the tool's own polygon in place, so FinishTool must not run twice
            // for the same polygon.
            base.Poly.Transform(mat1);

            Poly2 resPoly2 = new Poly2(this.Poly, Util.AxisType.Z);
            resPoly2.RemoveUnnecessaryPoints();

            // The 2D outline is centred on the origin, and the centre offset is restored through
            // mat2.
            Vector2 center = resPoly2.GetCenter();
            resPoly2.Translate(-center);
            extru.Poly.CopyValuesFrom(resPoly2);

            // mat2 translates by the 2D centre, then maps back to world space, then lifts by half
            // the height along the normal. For example, a height of 2 shifts the solid by one
            // unit, so its base rests on the plane.
            Matrix4 mat2 = Matrix4.Translation(center.x, center.y, 0);
            mat2.PostConcat(mat1.Inverse());
            mat2.PostTranslate(0.5 * extru.SolidHeight * referencePlane.Normal);

            // The new element is built from the shared properties after the extrusion node has
            // been updated, so it takes up the new outline.
            BConstructionalElement solidElement = new BaseSolidConstruction(this.document, this.properties);
            solidElement.Transform(mat2);
            solidElement.ConstructSolidGeometry();
            this.document.Insert(solidElement, this.foil, this.undoText);
            return;
        }
        #endregion Methods
    }
}
