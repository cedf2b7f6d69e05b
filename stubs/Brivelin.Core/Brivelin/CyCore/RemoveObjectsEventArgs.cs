// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore
{
	/// <summary>The objects removed from a document.</summary>
	public class RemoveObjectsEventArgs : EventArgs
	{
		public RemoveObjectsEventArgs(BaseObjectCollList objects)
		{
			Objects = objects;
		}

		public BaseObjectCollList Objects { get; private set; }
	}
}
