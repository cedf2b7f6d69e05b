/*
 * A dialog page with one preview button. SetDataReference hands it a RoofSurfaceListData, and a
 * click asks that data to build the roof surface list.
 */
using System.Drawing;
using System;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>The report dialog's page that shows the roof surface list in its preview.</summary>
	public class RoofSurfaceListPage : CyPageNode
	{
		private RoofSurfaceListData data;
		private Button btnPreview;

		public RoofSurfaceListPage()
		{
			btnPreview = new Button();
			btnPreview.Name = "btnPreview";
			btnPreview.Text = ResourceHelper.GetString("strPreviewList");
			btnPreview.AutoSize = true;
			btnPreview.Location = new Point(8, 8);
			btnPreview.Click += new EventHandler(btnPreview_Click);
			Controls.Add(btnPreview);
		}

		public virtual Bitmap TreeImage { get; set; }

		public virtual Bitmap ListImage { get; set; }

		/// <summary>
		/// Keeps the reference only. Call this before the user can click, or the click does
		/// nothing.
		/// </summary>
		public virtual void SetDataReference(RoofSurfaceListData roofSurfaceListData)
		{
			data = roofSurfaceListData;
		}

		private void btnPreview_Click(object sender, EventArgs e)
		{
			// Before SetDataReference, or after it is given null, a click is silently ignored.
			if (data != null)
				data.CreateRoofSurfaceList(true);
		}
	}
}
