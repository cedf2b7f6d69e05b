/*
 * Cursor for the panel-removal tool: in 2D views it outlines the tool's polygon for the current
 * view map with green lines of width 2, and in 3D it draws the tool's cursor solid at the tool's
 * solid position.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu;
using Color = System.Drawing.Color;

namespace Brivelin.PlugIns.SolarPlants.Tools
{
	/// <inheritdoc />
	public class CursorChoosePanel : Cursor
	{
		/// <inheritdoc />
		public CursorChoosePanel(CyCore.Tools.Tool tool)
			: base(tool)
		{
			this.lineColor = Color.Green;
			this.lineWidth = 2;

			this.CreateDefaultCursor3D();
		}

		/// <inheritdoc />
		public override void Draw(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			var tool = this.tool as ToolRemovePanel;

			if (tool != null && tool.ViewMapPolys.ContainsKey(viewMap))
			{
				// Lines are cleared only when this view map has a polygon entry; otherwise the
				// previous lines stay.
				this.Lines3DClear();

				// Get polygon.
				Poly3 polygon = tool.ViewMapPolys[viewMap];
				if (polygon != null) lines3D.AddRange(polygon.GetEdges());
			}

			base.Draw(graphics, viewMap, Vector3.zeroVector);
		}

		/// <inheritdoc />
		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			this.ClearCursor3D();

			var tool = this.tool as ToolRemovePanel;
			if (tool != null && tool.CursorSolid != null)
			{
				this.DrawSolid3D(tool.CursorSolid, null);
			}

			// Without a removal tool, the cursor is drawn at the zero vector.
			base.Draw3D(viewMap, tool != null ? tool.CursorSolidPos : Vector3.zeroVector);
		}
	}
}
