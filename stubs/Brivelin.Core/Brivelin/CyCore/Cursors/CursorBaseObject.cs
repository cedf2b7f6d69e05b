// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using System.Drawing;
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Cursors
{
	public class CursorBaseObject : Cursor
	{
		public CursorBaseObject()
			: base(null)
		{
		}

		public CursorBaseObject(Tool tool, BaseObject baseObject, Vector3 refPoint)
			: base(tool)
		{
		}

		protected dynamic visuObject;

	}
}
