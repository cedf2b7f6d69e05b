// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Base
{
	/// <summary>A dialog of an object's property pages, in a tree.</summary>
	public class CyTreeDialog : CyPageDialog
	{
		public CyTreeDialog(DialogCreateFlags flags)
		{
		}
	}
}
