// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Tools
{
	public class ToolEventSenderArgs : EventArgs
	{
		public ToolEventSenderArgs()
		{
		}

		public ToolEventSenderArgs(BaseObject obj)
		{
		}
	}
}
