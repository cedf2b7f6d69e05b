using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;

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
	}
}
