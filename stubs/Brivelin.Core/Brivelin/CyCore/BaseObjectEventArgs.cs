// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
	public class BaseObjectEventArgs : EventArgs
	{
		public virtual BaseObjectEventDescription Description { get; set; }

		public virtual bool Reactive { get; set; }

		public virtual dynamic Sender { get; set; }

		public BaseObjectEventArgs()
		{
		}

		public BaseObjectEventArgs(BaseRoof baseRoofShape, object eDialog, BaseRoof roofBuffer)
		{
		}

		public virtual dynamic Data { get; set; }
	}
}
