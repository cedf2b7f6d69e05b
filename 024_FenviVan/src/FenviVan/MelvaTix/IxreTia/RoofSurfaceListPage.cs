using System.Drawing;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	public class RoofSurfaceListPage : System.Windows.Forms.UserControl
	{
		public virtual Bitmap TreeImage { get; set; }

		public virtual Bitmap ListImage { get; set; }

		public virtual void SetDataReference(RoofSurfaceListData roofSurfaceListData)
		{
		}
	}
}
