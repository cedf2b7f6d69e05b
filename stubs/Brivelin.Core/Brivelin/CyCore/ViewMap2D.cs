// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
	public class ViewMap2D : ViewMap
	{
		public ViewMap2D(IView view, ViewMan viewMan, System.Windows.Forms.Form viewForm)
			: base(view, viewMan, viewForm)
		{
		}
	}
}
