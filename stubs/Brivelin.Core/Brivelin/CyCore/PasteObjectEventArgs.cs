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
			Sender = objects;
		}

		/// <summary>The pasted objects.</summary>
		public BaseObjectCollList Sender { get; }

		/// <summary>The view the objects are pasted into.</summary>
		public IView ActiveView { get; set; }
	}
}
