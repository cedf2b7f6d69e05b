// Stand-in for the program's missing core framework.
using Brivelin.CyCore;
using System;
using System.Collections.Generic;

namespace Brivelin.CyGUI.Base
{
	public class ReroutePropertiesDialogEventArgs : EventArgs
	{
		public virtual List<IBaseObject> SelectedObjects { get; set; }

		public virtual dynamic DialogResult { get; set; }

		public virtual dynamic ChangedObjects { get; set; }

		public virtual bool called { get; set; }
	}
}
