// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// A page of a properties dialog: shows the data it is bound to (SetDataReference) and writes
	/// edits back into it (UpdateDialogData(true)). Pages nest through PageNodes.
	/// </summary>
	public class CyUserDialogPage : UserControl, ICyDialogPageNode
	{
		protected bool updatingDialogData;
		private readonly CyDialogPageNodeList pageNodes = new CyDialogPageNodeList();

		public CyUserDialogPage()
		{
		}

		/// <summary>The data the page shows and edits.</summary>
		public CyDialogData Data { get; private set; }

		public Image ListImage { get; set; }

		public Image TreeImage { get; set; }

		public CyDialogPageNodeList PageNodes
		{
			get { return pageNodes; }
		}

		/// <summary>Raised when the user changed a value on the page.</summary>
		public event EventHandler DialogPageChanged;

		public void SetDataReference(CyDialogData data)
		{
			Data = data;
		}

		/// <summary>Fills the controls from the data (false) or writes them into it (true).</summary>
		public UpdateDialogDataResult UpdateData(bool updateDialogData)
		{
			return UpdateDialogData(updateDialogData);
		}

		protected virtual UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			return UpdateDialogDataResult.NoChanges;
		}

		protected virtual void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			UpdateDialogData(false);
		}

		protected virtual void OnDialogPageChanged(object sender, EventArgs e)
		{
			EventHandler handler = DialogPageChanged;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			OnInitDialogPage(this, new CyInitDialogEventArgs());
		}
	}
}
