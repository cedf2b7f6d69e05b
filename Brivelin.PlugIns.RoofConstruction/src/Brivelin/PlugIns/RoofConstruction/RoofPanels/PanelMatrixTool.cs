using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.RoofConstruction.RoofPanels
{
	/// <summary>Places solar panels in a matrix (rows and columns) on a roof crease.</summary>
	public class PanelMatrixTool : RoofElementTool
	{
		public PanelMatrixTool(Document doc, BFoil foil)
			: base(doc, foil, ResourceHelper.GetString("strSolarPanelToolName"), null, default(Tool.ExclusiveMode), 2)
		{
			this.adjustAtObjectFlags = SnapOnObjectFlags.ROOF_COVERING;
		}

		/// <summary>Starts with the panel of the given object file (or the default panel).</summary>
		public void Initialize(string fileName)
		{
			this.cursor = new SolarPanelCursor(this);
		}

		/// <summary>The first corner taken on a crease (null: none yet).</summary>
		private Vector3 firstCorner;

		private RoofCrease firstCrease;

		/// <summary>
		/// Two corners on a crease: the rectangle between them (along the eaves and up the slope) is filled with as
		/// many whole panels of the registered properties as fit, each placed as the single panel tool places one.
		/// </summary>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			if (this.InsertionRoofCrease == null || !this.ValidPosition)
				return Tool.Result.DEFAULT;
			if (this.firstCorner == null)
			{
				this.firstCorner = new Vector3(point);
				this.firstCrease = this.InsertionRoofCrease;
				return Tool.Result.DEFAULT;
			}
			// Up the slope in plan: against the horizontal part of the crease's upward normal.
			Vector3 normal = this.firstCrease.GetCreaseNormal();
			Vector3 up = new Vector3(-normal.x, -normal.y, 0.0);
			if (up.IsZero)
				up = Vector3.unitY;
			up.Normalize();
			Vector3 along = up.PerpendicularedRight();
			Vector3 diagonal = point - this.firstCorner;
			double width = diagonal.DotProduct(along), depth = diagonal.DotProduct(up);
			BaseSolarPanelProperties props = (BaseSolarPanelProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseSolarPanel), 0, typeof(BaseSolarPanelProperties));
			// A panel's height lies on the slope: in plan it is shortened by the cosine of the pitch.
			double cellX = props.Width, cellY = props.Height * Math.Abs(normal.z);
			int columns = (int)Math.Floor(Math.Abs(width) / cellX + 1e-9), rows = (int)Math.Floor(Math.Abs(depth) / cellY + 1e-9);
			AECElement roof = this.firstCrease.ParentRoofElement;
			for (int column = 0; column < columns; column++)
				for (int row = 0; row < rows; row++)
				{
					BaseSolarPanel panel = new BaseSolarPanel(this.document, Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseSolarPanel)));
					panel.Transformation.Move(this.firstCorner + along * (Math.Sign(width) * (column + 0.5) * cellX) + up * (Math.Sign(depth) * (row + 0.5) * cellY));
					roof.AddChildElement(panel);
					this.document.Insert(panel, roof.Foil, this.undoText);
				}
			this.firstCorner = null;
			return Tool.Result.DEFAULT;
		}
	}
}
