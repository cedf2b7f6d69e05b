// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC
{
	/// <summary>Where a search for objects of the model looks.</summary>
	public enum ObjectSearchScope
	{
		CurrentStory,
		CurrentBuilding,
		AllBuildings
	}
}
