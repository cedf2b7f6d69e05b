// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyGUI.Drawing
{
	/// <summary>
	/// The properties a preview shows after they changed.
	/// </summary>
	public class PropertiesPreviewEventArgs : EventArgs
	{
		public PropertiesPreviewEventArgs(CyDialogData data)
		{
			Data = data;
		}

		public CyDialogData Data { get; private set; }
	}
}
