using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.RoofConstruction.RoofPanels
{
	/// <summary>Places single solar panels freely on a roof crease.</summary>
	public class SolarPanelTool : RoofElementTool, IFileBasedTool
	{
		public SolarPanelTool(Document doc, BFoil foil)
			: base(doc, foil, ResourceHelper.GetString("strSolarPanelToolName"), null, default(Tool.ExclusiveMode), 1)
		{
			this.adjustAtObjectFlags = SnapOnObjectFlags.ROOF_COVERING;
		}

		/// <summary>Starts with the panel of the given object file (or the default panel).</summary>
		public void Initialize(string fileName)
		{
			this.cursor = new SolarPanelCursor(this);
		}

		/// <summary>A point on a roof crease: a panel with the registered properties there, in the crease's roof and its foil.</summary>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			if (this.InsertionRoofCrease == null || !this.ValidPosition)
				return Tool.Result.DEFAULT;
			BaseSolarPanel panel = new BaseSolarPanel(this.document, Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseSolarPanel)));
			panel.Transformation.Move(this.currentPoint);
			AECElement roof = this.InsertionRoofCrease.ParentRoofElement;
			roof.AddChildElement(panel);
			this.document.Insert(panel, roof.Foil, this.undoText);
			return Tool.Result.DEFAULT;
		}
	}
}
