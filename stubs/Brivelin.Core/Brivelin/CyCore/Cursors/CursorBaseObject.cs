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
		public virtual void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
		}

		public virtual void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
		}

		public CursorBaseObject()
		{
		}

		public CursorBaseObject(Tool tool, BaseObject baseObject, Vector3 refPoint)
		{
		}

		protected dynamic visuObject;

		public virtual dynamic tool { get; set; }
	}
}
