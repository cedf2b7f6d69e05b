// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.Tools
{
	/// <summary>The object a tool reports (selected or deselected) to the tools listening to it.</summary>
	public class ToolEventSenderArgs : EventArgs
	{
		public object data;

		public ToolEventSenderArgs(BaseObject obj)
		{
			data = obj;
		}
	}
}
