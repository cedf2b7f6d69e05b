// Stand-in for the program's missing core framework.
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>Builds solar plants from code (roof plants on a crease, flat-roof plants on a polygon).</summary>
	public interface ISolarPlantBuilder
	{
		void BuildRoofPlant(Document doc, RoofCrease roofCrease, int x, int y, int numberOfModulesToRemove);

		void BuildFlatRoofPlant(Document doc, Poly3Ex poly, Vector3 position, Vector3 xDirection, Vector3 yDirection);

		void SetLocationData(Document activeDocument, BaseWindLoadData windloadData, BaseSnowLoadData snowLoadData);
	}
}
