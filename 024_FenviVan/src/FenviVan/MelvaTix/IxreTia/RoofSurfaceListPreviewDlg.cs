using System.Collections;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	public class RoofSurfaceListPreviewDlg : System.Windows.Forms.Form
	{
		public RoofSurfaceListPreviewDlg()
		{
		}

		public RoofSurfaceListPreviewDlg(ArrayList stories)
		{
		}
	}
}
