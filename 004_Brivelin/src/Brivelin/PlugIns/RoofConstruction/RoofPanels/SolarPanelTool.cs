using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;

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
	}
}
