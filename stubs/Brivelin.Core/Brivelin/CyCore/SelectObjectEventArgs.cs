// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
	/// <summary>The object about to be selected in a document.</summary>
	public class SelectObjectEventArgs : EventArgs
	{
		public SelectObjectEventArgs(IBaseObject baseObject)
		{
			BaseObject = baseObject;
		}

		public IBaseObject BaseObject { get; private set; }
	}
}
