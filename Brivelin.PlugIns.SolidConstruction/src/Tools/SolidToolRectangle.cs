/*
 * Builds a box-like solid, or a subtraction solid, from a rectangle picked by two points. A Plane
 * received through OnDataReceived is stored and pushed as the only tool constraint. Its normal is
 * later read during point transfer, so it must arrive before the finishing point. When the base
 * tool finishes with at least two points, a leaf root solid gets the rectangle's width and depth.
 * The element is then raised by half its height along the plane normal, rotated toward that normal
 * and inserted into the document.
 */
using System;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CySolid.Csg;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyMath;
using Brivelin.CyAEC.Elements;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.SnapGeometries;

namespace Brivelin.PlugIns.SolidConstruction.Tools
{
	//*****************************************************************************
	/// <summary>
	/// The tool to construct a box into the point workingplane.
	/// </summary>
    public class SolidToolRectangle : ToolRectangle
    {
        /// <summary>
        /// Selects subtraction or construction properties and the element class created on finish.
        /// </summary>
        readonly bool createSubtraction;

        /// <summary>
        /// Found once in the constructor by element type and primitive, and filled with a default
        /// entry if the list was empty.
        /// </summary>
        readonly BasePropertiesCollList properties;

        /// <summary>
        /// Set only in OnDataReceived; it stays null until a Plane arrives.
        /// </summary>
        Plane plane;

		#region SolidToolRectangle
        //*****************************************************************************
		/// <summary>
		/// Initializes a new instance of the <see cref="SolidToolRectangle"/> class.
		/// </summary>
		/// <param name="doc">The document the tool belongs to.</param>
		/// <param name="foil">The foil the tool belongs to.</param>
		/// <param name="primitiveType">Type of the primitive.</param>
        public SolidToolRectangle(Document doc, BFoil foil, PrimitiveType primitiveType, bool createSubtraction)
            : base(doc, foil, SolidConstruction.GetGeneralPrimitiveName(primitiveType))
        {
            this.RestrictToWorkingPlane = false;
            this.createSubtraction = createSubtraction;
            if (this.createSubtraction)
            {
                this.properties = Application.BaseProps.FindBasePropertiesList(typeof(BaseSolidSubtraction), (int)primitiveType);
                if (this.properties.Count == 0)
                    this.properties.Add(new Brivelin.CyAEC.Elements.SolidConstruction.SolidSubtractionProperties(primitiveType));
            }
            else
            {
                this.properties = Application.BaseProps.FindBasePropertiesList(typeof(BaseSolidConstruction), (int)primitiveType);
                if (this.properties.Count == 0)
                    this.properties.Add(new Brivelin.CyAEC.Elements.SolidConstruction.SolidConstructionProperties(primitiveType));
            }
            CreateDefaultCursor(true);
        }
		#endregion SolidToolRectangle

		#region Properties

        /// <summary>
        /// Returns the plane received from OnDataReceived, or null before one arrives.
        /// </summary>
        public Plane ReferencePlane
        {
            get { return plane; }
        }

        //*****************************************************************************
        /// <summary>
        /// Gets the tool's <see cref="BasePropertiesCollList"/>.
        /// </summary>
        public override BasePropertiesCollList Properties
        {
            get { return this.properties; }
        }
        #endregion Properties

		#region Methods

		//*****************************************************************************
		/// <summary>
		/// Transfers a point to the tool.
		/// </summary>
		/// <param name="point">The point.</param>
		/// <returns>The result of the point transfer.</returns>
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            // Only a finishing transfer with two or more collected points creates an element; any
            // other transfer returns OK.
            if (base.TransferPoint(point) == Tool.Result.Finish && this.Points.Count >= 2)
            {
                // Example: corners (0,0,0) and (4,2,0) give pos (2,1,0).
                Vector3 pos = this.Points[0].MidPoint(this.Points[1]);

                // Construction properties are tried first, then subtraction properties.
                SolidProperties solidProps = this.properties.GetTypedObject(typeof(Brivelin.CyAEC.Elements.SolidConstruction.SolidConstructionProperties)) as SolidProperties;
                if (solidProps == null)
                    solidProps = this.properties.GetTypedObject(typeof(Brivelin.CyAEC.Elements.SolidConstruction.SolidSubtractionProperties)) as SolidProperties;
                BBox3 bBox = Poly3.CreateShapeRectangular(new Vector3(this.Points[0]), new Vector3(this.Points[1]), plane.Normal).Tag as BBox3;
                // Only a single leaf root solid is resized; otherwise the element keeps its stored
                // dimensions.
                if (bBox != null && solidProps != null && solidProps.SolidTree.Root.IsLeaf)
                {
                    CsgNodeSolid rootSolid = solidProps.SolidTree.Root as CsgNodeSolid;
					if (rootSolid != null)
					{
						// The sizes are written into the properties object itself, which the new
						// element is then built from.
						rootSolid.SolidWidth = bBox.Width;
						rootSolid.SolidDepth = bBox.Depth;
						// With normal (0,0,1) and SolidHeight 3, pos (2,1,0) becomes (2,1,1.5).
						pos += 0.5 * rootSolid.SolidHeight * plane.Normal;
					}
                }
                // Rotations about X and Z derived from the plane normal are combined, and then the
                // move to pos is appended.
                Matrix4 mat1 = Matrix4.RotationX(SolidConstruction.GetAngleBetweenVectorsAroundYAxis(plane.Normal));
                Matrix4 mat2 = Matrix4.RotationZ(SolidConstruction.GetAngleBetweenVectorsAroundZAxis(plane.Normal));
                mat1.PostConcat(mat2);
                mat1.PostTranslate(pos);

                BConstructionalElement solidElement;
                if (this.createSubtraction)
                    solidElement = new BaseSolidSubtraction(this.document, this.properties);
                else solidElement = new BaseSolidConstruction(this.document, this.properties);
                // The element gets its placement before its geometry is built and it is inserted
                // under the undo text.
                solidElement.Transform(mat1);
                solidElement.ConstructSolidGeometry();
                this.document.Insert(solidElement, this.foil, this.undoText);
                return Tool.Result.Finish;
            }
            return Tool.Result.OK;
        }

        //*****************************************************************************
        /// <summary>
        /// Gets called by <see cref="OnDataReceived"/> to handle tool-specific data.
        /// </summary>
        /// <param name="result">The previous transfer result.</param>
        public override void OnDataReceived(Tool.Result result)
        {
            if (this.resultingObject is Plane)
            {
                // The received plane replaces any earlier constraints, so later points are handled
                // against this plane only.
                this.plane = this.resultingObject as Plane;
                this.ToolConstraintStack.Clear();
                this.ToolConstraintStack.Push(new ToolConstraintPlane(this.plane));
            }
            base.OnDataReceived(result);
        }
        #endregion Methods
    }
}
