// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore;

namespace Brivelin.CyGUI.Base
{
	/// <summary>A dialog of an object's property pages, in a tree.</summary>
	public class CyTreeDialog : CyPageDialog
	{
		private readonly DialogCreateFlags flags;

		public CyTreeDialog(DialogCreateFlags flags)
		{
			this.flags = flags;
		}

		/// <summary>Shows the object's properties (a page each) and writes them back on OK; OK and Cancel are always there.</summary>
		public DialogResult ShowDialog(IWin32Window owner, BaseObject baseObject)
		{
			using (var dialog = new CyListDialog(flags | DialogCreateFlags.Ok | DialogCreateFlags.Cancel))
			{
				dialog.CustomizedDialogTitle = Text;
				return dialog.ShowDialog(owner, baseObject.Properties);
			}
		}
	}
}
