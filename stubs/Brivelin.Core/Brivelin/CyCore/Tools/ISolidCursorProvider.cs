// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Tools
{
	/// <summary>An element that gives the tools a solid to show as their cursor.</summary>
	public interface ISolidCursorProvider
	{
	}
}
