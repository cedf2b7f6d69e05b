// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>The mounting properties a plant carries beside its own: they lay the plant's mounting when it is rebuilt.</summary>
	public interface IExtendedPlantProperties
	{
		/// <summary>Takes the rafters (world coordinates) and the plant's matrix before the plant is laid anew.</summary>
		void BeforeRebuild(Line3List rafterAxes, Matrix4 mat);

		/// <summary>Lays the mounting (rails, anchors, clamps) of the plant over the rafters (world coordinates) into its mounting result.</summary>
		void ComputeMountingResult(BaseSolarPanelProperties panelProps, BaseSolarPlantProperties plantProps, Line3List rafterAxes, double parentDepthOffset, Matrix4 transformation);

		/// <summary>Lets the user switch single modules of the plant off and on.</summary>
		void EditModulLayout();
	}
}
