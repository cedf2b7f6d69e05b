// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	public interface IAECTreeElement
	{
		/// <summary>Builds the element (and what hangs under it) anew after a change of its tree that the sender made.</summary>
		void RebuildTree(AECElement sender, object data);
	}
}
