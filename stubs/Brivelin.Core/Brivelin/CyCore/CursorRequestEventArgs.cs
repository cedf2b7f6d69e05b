// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore
{
	/// <summary>Asks the handlers of BaseObject.CursorRequest for the cursor a tool shows for an object.</summary>
	public class CursorRequestEventArgs : EventArgs
	{
		public CursorRequestEventArgs(Tool tool)
		{
			Tool = tool;
		}

		public Tool Tool { get; }

		/// <summary>The cursor a handler hands back, or null.</summary>
		public Cursors.Cursor Cursor { get; set; }
	}
}
