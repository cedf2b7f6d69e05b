// Stand-in for the program's missing core framework.
using System.Drawing;
using Brivelin.CyGUI.Drawing;
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Hatchures
{
	public class HatchFillProperties
	{
		public virtual FillStyle FillStyle { get; set; }

		public virtual Color FillColor { get; set; }

		public static dynamic Default { get; set; }
	}
}
