// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore
{
	/// <summary>The objects changed in a document.</summary>
	public class ChangeObjectsEventArgs : EventArgs
	{
		public ChangeObjectsEventArgs(BaseObjectCollList objects)
		{
			Objects = objects;
		}

		public BaseObjectCollList Objects { get; private set; }
	}
}
