// Stand-in for the program's missing core framework.
using System.Drawing;
using Brivelin.CyMath;
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
	public class ViewMapGeo : ViewMap, IViewMapGeo
	{
		public ViewMapGeo(IView view, ViewMan viewMan, System.Windows.Forms.Form viewForm)
			: base(view, viewMan, viewForm)
		{
		}

		public virtual Ray GetViewRay(Vector3 p1)
		{
			return default(Ray);
		}

		public virtual Ray GetViewRay(Point dp1)
		{
			return default(Ray);
		}
	}
}
