// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Text
{
	/// <summary>A text of a drawing.</summary>
	public class BText : BaseObject
	{
	}
}
