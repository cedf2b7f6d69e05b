// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
	/// <summary>Where a page provider adds its pages: under ParentPageNode if set, else at the top of PageContainer.</summary>
	public class CyDialogPageArgs : EventArgs
	{
		public CyDialogPageArgs(CyListDialog pageDialog, ICyDialogPageNode pageContainer, ICyDialogPageNode parentPageNode)
		{
			PageDialog = pageDialog;
			PageContainer = pageContainer;
			ParentPageNode = parentPageNode;
		}

		public CyListDialog PageDialog { get; private set; }

		public ICyDialogPageNode PageContainer { get; private set; }

		public ICyDialogPageNode ParentPageNode { get; private set; }
	}
}
