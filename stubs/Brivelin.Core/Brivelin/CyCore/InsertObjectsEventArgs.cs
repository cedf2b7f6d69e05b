// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore
{
	/// <summary>The objects inserted into a document.</summary>
	public class InsertObjectsEventArgs : EventArgs
	{
		public InsertObjectsEventArgs(BaseObjectCollList objects)
		{
			Objects = objects;
		}

		public BaseObjectCollList Objects { get; private set; }
	}
}
