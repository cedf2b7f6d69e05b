// Stand-in for the program's missing core framework.
using Brivelin.CyCore;
using System;
using System.Collections.Generic;

namespace Brivelin.CyGUI.Base
{
	public class ReroutePropertiesDialogEventArgs : EventArgs
	{
		public virtual List<IBaseObject> SelectedObjects { get; set; }

		public virtual System.Windows.Forms.DialogResult DialogResult { get; set; }

		public virtual List<IBaseObject> ChangedObjects { get; set; } = new List<IBaseObject>();

		public virtual bool called { get; set; }
	}
}
