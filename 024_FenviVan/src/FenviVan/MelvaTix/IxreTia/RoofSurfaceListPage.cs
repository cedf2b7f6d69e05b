using System.Drawing;
using System;
using Brivelin.CyGUI.Base;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	public class RoofSurfaceListPage : CyPageNode
	{
		public virtual Bitmap TreeImage { get; set; }

		public virtual Bitmap ListImage { get; set; }

		public virtual void SetDataReference(RoofSurfaceListData roofSurfaceListData)
		{
		}
	}
}
