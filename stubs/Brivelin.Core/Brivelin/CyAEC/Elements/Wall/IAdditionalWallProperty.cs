// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>Properties that plug-ins add to walls; each inserted wall takes its own copy.</summary>
	public interface IAdditionalWallProperty
	{
	}
}
