// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Tools.Relative
{
	/// <summary>
	/// A tool nested over another: takes one point, given relative to a reference (a plane of the
	/// polygons handed in), and hands it to the tool below it.
	/// </summary>
	public class NestToolPointRelativeTo : Tool
	{
		public NestToolPointRelativeTo(Tool parentTool, Document doc, BFoil foil, string undoText)
			: this(parentTool, doc, foil, undoText, null, (Poly3Ex)null)
		{
		}

		public NestToolPointRelativeTo(Tool parentTool, Document doc, BFoil foil, string undoText, Cursor cursor, Poly3Ex polys)
			: base(doc, foil, undoText, cursor)
		{
		}

		public NestToolPointRelativeTo(Tool parentTool, Document doc, BFoil foil, string undoText, Cursor cursor, BaseProperties properties)
			: base(doc, foil, undoText, cursor)
		{
			RelativeProperties = properties;
		}

		/// <summary>The properties of the object placed.</summary>
		public BaseProperties RelativeProperties { get; }

		/// <summary>Asks the starting tool for the surface under the cursor.</summary>
		public event SurfaceUnderCursorEventHandler OnSurfaceUnderCursor;

		/// <summary>Raised when the properties of the object placed changed.</summary>
		public event EventHandler OnBasePropertiesChanged;

		/// <summary>Raised when the mouse moves over a view (sender: the view map, the mouse event args).</summary>
		public event EventHandler RelativeToolMouseMove;

		/// <summary>Whether the TAB key switches the reference.</summary>
		public bool AllowToggle { get; set; } = true;

		/// <summary>The reference plane: from its own coordinates into the model.</summary>
		public Matrix34 ReferencePlaneMatrix { get; } = new Matrix34();

		/// <summary>The reference plane: from the model into its own coordinates.</summary>
		public Matrix34 ReferencePlaneMatrixInvers { get; } = new Matrix34();

		/// <summary>Lines (outlines of objects already there) shown for orientation.</summary>
		public List<Line3> OutsideLines { get; } = new List<Line3>();

		public override Result OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap)
		{
			RelativeToolMouseMove?.Invoke(viewMap, e);
			return Result.Continue;
		}

		protected override Result TransferPoint(Vector3 point)
		{
			resultingObject = point;
			return Result.Finished;
		}
	}
}
