// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>The mounting properties a plant carries beside its own.</summary>
	public interface IExtendedPlantProperties
	{
		/// <summary>Lets the user switch single modules of the plant off and on.</summary>
		void EditModulLayout();
	}
}
