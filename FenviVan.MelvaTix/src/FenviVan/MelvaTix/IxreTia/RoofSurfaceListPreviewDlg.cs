/*
 * A fixed-size form that, once loaded, fills a four-column list view from a list of cStory
 * entries. Each entry's cladding, living and outer area lists are summed by AreaSum, rounded and
 * shown in one row, grouped by story name. Any exception while filling is logged, and the rows
 * added before it stay.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;

namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>
	/// Shows the roof surface areas in a list view with one group per storey: a header row, then each
	/// roof followed by its dormers with their cladding, living and outside areas.
	/// </summary>
	public class RoofSurfaceListPreviewDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// Must hold only cStory objects. It is read when the form loads, not when it is
		/// constructed, so changes made before showing still appear.
		/// </summary>
		ArrayList objectsWithValues;
		private System.Windows.Forms.ListView listView1;

		/// <summary>
		/// Starts with an empty list, so the loaded form shows no rows.
		/// </summary>
		public RoofSurfaceListPreviewDlg()
			: this(new ArrayList())
		{
		}

		public RoofSurfaceListPreviewDlg(ArrayList stories)
		{
			InitializeComponent();

			objectsWithValues = stories;
		}

		private void InitializeComponent()
		{
			this.listView1 = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			//
			// listView1
			//
			this.listView1.Columns.Add("title", 160);
			this.listView1.Columns.Add("cladding", 100);
			this.listView1.Columns.Add("living", 100);
			this.listView1.Columns.Add("outside", 100);
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listView1.Name = "listView1";
			this.listView1.View = System.Windows.Forms.View.Details;
			//
			// RoofSurfaceListPreviewDlg
			//
			this.ClientSize = new System.Drawing.Size(480, 320);
			this.Controls.Add(this.listView1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RoofSurfaceListPreviewDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.RoofSurfaceListPreviewDlg_Load);
			this.ResumeLayout(false);
		}

		/// <summary>The summed area of the polygons in the lists (an entry may be null).</summary>
		static double AreaSum(ArrayList lists)
		{
			double sum = 0;
			if (lists == null)
				return sum;
			// Entries are cast to Poly3List, so any other type throws InvalidCastException. For
			// example, lists with areas {1.5, 2.25}, null and {4} sum to 7.75.
			foreach (Poly3List list in lists)
			{
				if (list == null)
					continue;
				foreach (Poly3 p in list)
					sum += p.Area;
			}
			return sum;
		}

		private void RoofSurfaceListPreviewDlg_Load(object sender, EventArgs e)
		{
			try
			{
				this.Text = ResourceHelper.GetString("strRoofSurfaceList");

				Dictionary<string, ListViewGroup> groups = new Dictionary<string, ListViewGroup>();
				foreach (cStory story in objectsWithValues)
				{
					ListViewGroup group;
					ListViewItem item;
					// Stories that share a storyName share one group and one header row. A null
					// storyName makes TryGetValue throw, and the catch logs it.
					if (!groups.TryGetValue(story.storyName, out group))
					{
						group = new ListViewGroup(story.storyName);
						groups.Add(story.storyName, group);
						listView1.Groups.Add(group);

						// The header row is a normal item, because the list view's column headers are hidden.
						item = new ListViewItem(new string[]{ResourceHelper.GetString("strRoofSurfaceListTitle"),
						                                    ResourceHelper.GetString("strRoofSurfaceListCladding"),
						                                    ResourceHelper.GetString("strRoofSurfaceListLiving"),
						                                    ResourceHelper.GetString("strRoofSurfaceListOutside")}, -1);
						item.Group = group;
						item.BackColor = Color.WhiteSmoke;
						listView1.Items.Add(item);
					}

					// Each sum goes through Util.Round with 2 and is then written in the "G"
					// format.
					item = new ListViewItem(new string[]{
					                                     story.roofName,
					                                     Util.Round(AreaSum(story.claddings), 2).ToString("G"),
					                                     Util.Round(AreaSum(story.livingAreas), 2).ToString("G"),
					                                     Util.Round(AreaSum(story.outerAreas), 2).ToString("G")}, -1);
					item.Group = group;
					listView1.Items.Add(item);
				}
			}
			catch (Exception exception)
			{
				// Only the stack trace is logged, not the message.
				Logging.Log(this, exception.StackTrace, LoggingType.Error);
			}
		}
	}
}
