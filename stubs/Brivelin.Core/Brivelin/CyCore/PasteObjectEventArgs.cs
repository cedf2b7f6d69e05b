// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Collections;
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
	public class PasteObjectEventArgs : EventArgs
	{
		public PasteObjectEventArgs()
		{
		}

		public PasteObjectEventArgs(BaseObjectCollList objects)
		{
		}

		public virtual dynamic ActiveView { get; set; }

		public virtual dynamic Sender { get; set; }
	}
}
