// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Graphics2D
{
	/// <summary>A set of parallel lines of a drawing.</summary>
	public class BaseMultiLines : BaseObject
	{
	}
}
