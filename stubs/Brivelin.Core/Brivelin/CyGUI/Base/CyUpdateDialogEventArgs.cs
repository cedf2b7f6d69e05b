// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyGUI.Base
{
	/// <summary>The dialog data applied to an object.</summary>
	public class CyUpdateDialogEventArgs : EventArgs
	{
		public CyUpdateDialogEventArgs(object target)
		{
			Target = target;
		}

		/// <summary>The object the data was applied to.</summary>
		public object Target { get; private set; }
	}
}
