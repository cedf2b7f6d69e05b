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

		/// <summary>A cursor that shows the objects, held at the reference point.</summary>
		public CursorBaseObject(Tool tool, Brivelin.CyCore.Collections.BaseObjectCollList baseObjects, Vector3 refPoint)
			: base(tool)
		{
			if (baseObjects != null)
				this.baseObjects = baseObjects;
		}

		public CursorBaseObject(Tool tool, BaseObject baseObject, Vector3 refPoint)
			: base(tool)
		{
		}

		/// <summary>The objects the cursor shows.</summary>
		protected Brivelin.CyCore.Collections.BaseObjectCollList baseObjects = new Brivelin.CyCore.Collections.BaseObjectCollList();
	}
}
