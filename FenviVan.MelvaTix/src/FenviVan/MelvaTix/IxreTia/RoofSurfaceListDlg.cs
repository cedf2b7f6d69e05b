/*
 * Holds per-roof and per-dormer surface data and shows roof edge values in a dialog. cStory
 * gathers a roof's or dormer's name, its story title and three lists of polygon lists, which
 * CreateRoofSurfaceList fills via CreateRoofPolygons. RoofEdgeListPreviewDlg takes a list of
 * StoryWithRoofElements in its constructor and fills its list view only when the form loads. Each
 * story becomes one group: a title row, then one row per roof, each followed by that roof's dormer
 * rows.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Text;
using Brivelin.CyAEC.Attributes;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyRoof;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath;
using Brivelin.CyUtil;

namespace FenviVan.MelvaTix.IxreTia
{
	class cStory
	{
		// If it's a dormer.
		public bool isDormer = false;

		public string roofName = "";
		/// <summary>
		/// Set by CreateRoofSurfaceList only for dormers, to the name of the roof they belong to;
		/// stays empty for roofs.
		/// </summary>
		public string parentName = "";
		public string storyName = "";

		// these are ArrayLists of Poly3List. So each roof contains a list of polygons.
		public ArrayList claddings;
		/// <summary>
		/// For claddings CreateRoofPolygons stores a single entry holding all roof planes.
		/// livingAreas and outerAreas get one Poly3List per roof plane, in plane order, with
		/// polygons of fewer than three points removed. An entry is null if computing that plane
		/// threw.
		/// </summary>
		public ArrayList livingAreas;
		public ArrayList outerAreas;

		/// <summary>
		/// parentName is not set here, so a dormer's caller must assign it after construction.
		/// </summary>
		public cStory(string roof, string story, bool isDormer)
		{
			roofName = roof;
			storyName = story;
			this.isDormer = isDormer;
		}
	}
}

namespace FenviVan.MelvaTix.IxreTia
{
	public class RoofEdgeListPreviewDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// Read only in the Load handler, so the constructor must assign it before the form is
		/// shown.
		/// </summary>
		List<StoryWithRoofElements> objectsWithValues;
		private System.Windows.Forms.ListView listView1;
		/// <summary>
		/// The fields are bound to the resource keys given in InitializeComponent. Column order is
		/// title, verketteL, rdRight, traufe, firstung, verketteR, gratTotal, winkel, kehle, which
		/// matches the nine strings in each row added on load.
		/// </summary>
		internal System.Windows.Forms.ColumnHeader title;
		internal System.Windows.Forms.ColumnHeader rdRight;
		internal System.Windows.Forms.ColumnHeader verketteL;
		internal System.Windows.Forms.ColumnHeader verketteR;
		internal System.Windows.Forms.ColumnHeader traufe;
		internal System.Windows.Forms.ColumnHeader firstung;
		internal System.Windows.Forms.ColumnHeader gratTotal;
		internal System.Windows.Forms.ColumnHeader winkel;
		internal System.Windows.Forms.ColumnHeader kehle;
		private System.ComponentModel.Container components = null;

		public RoofEdgeListPreviewDlg(List<StoryWithRoofElements> storysWithRoofs)
		{
			InitializeComponent();

			objectsWithValues = storysWithRoofs;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoofEdgeListPreviewDlg));
			this.listView1 = new System.Windows.Forms.ListView();
			this.title = new System.Windows.Forms.ColumnHeader();
			this.verketteL = new System.Windows.Forms.ColumnHeader();
			this.rdRight = new System.Windows.Forms.ColumnHeader();
			this.traufe = new System.Windows.Forms.ColumnHeader();
			this.firstung = new System.Windows.Forms.ColumnHeader();
			this.verketteR = new System.Windows.Forms.ColumnHeader();
			this.gratTotal = new System.Windows.Forms.ColumnHeader();
			this.winkel = new System.Windows.Forms.ColumnHeader();
			this.kehle = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			//
			// listView1
			//
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.title,
            this.verketteL,
            this.rdRight,
            this.traufe,
            this.firstung,
            this.verketteR,
            this.gratTotal,
            this.winkel,
            this.kehle});
			resources.ApplyResources(this.listView1, "listView1");
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listView1.Name = "listView1";
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			//
			// title
			//
			resources.ApplyResources(this.title, "title");
			//
			// verketteL
			//
			resources.ApplyResources(this.verketteL, "vergeLeft");
			//
			// rdRight
			//
			resources.ApplyResources(this.rdRight, "vergeRight");
			//
			// traufe
			//
			resources.ApplyResources(this.traufe, "eaves");
			//
			// firstung
			//
			resources.ApplyResources(this.firstung, "ridge");
			//
			// verketteR
			//
			resources.ApplyResources(this.verketteR, "halfRidge");
			//
			// gratTotal
			//
			resources.ApplyResources(this.gratTotal, "angle");
			//
			// winkel
			//
			resources.ApplyResources(this.winkel, "valley");
			//
			// kehle
			//
			resources.ApplyResources(this.kehle, "hole");
			//
			// RoofEdgeListPreviewDlg
			//
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.listView1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RoofEdgeListPreviewDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.RoofEdgeListPreviewDlg_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Linear scan comparing each group's Header to str by exact string equality.
		/// </summary>
		bool IsGroupThere(ArrayList groups, string str)
		{
			foreach (ListViewGroup item in groups)
			{
				if (item.Header == str)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the first group whose Header equals str, or null when none matches.
		/// </summary>
		ListViewGroup GetGroup(ArrayList groups, string str)
		{
			foreach (ListViewGroup item in groups)
			{
				if (item.Header == str)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// The header style is None, so the first row of each group serves as the column titles for
		/// that group.
		/// </summary>
		private void RoofEdgeListPreviewDlg_Load(object sender, EventArgs e)
		{
			#region Add ListView items

			try
			{
				this.Text = ResourceHelper.GetString("strRoofEdgeList");

				ListViewItem item = null;

				foreach (StoryWithRoofElements story in objectsWithValues)
				{	
					// A new group is made for every story, so two stories with the same name give
					// two groups with the same header.
					ListViewGroup group = new ListViewGroup(story.name);

                    // The image index of -1 gives the row no image.
                    item = new ListViewItem(new string[]{ResourceHelper.GetString("strRoofEdgeListTitle"),
					                                    ResourceHelper.GetString("strRoofEdgeListVergeL"),
				                                        ResourceHelper.GetString("strRoofEdgeListVergeR"), 										
				                                        ResourceHelper.GetString("strRoofEdgeListEaves"),
				                                        ResourceHelper.GetString("strRoofEdgeListRidge"),
				                                        ResourceHelper.GetString("strRoofEdgeListHalfRidge"),
                                                        ResourceHelper.GetString("strRoofEdgeListAngle"),
                                                        ResourceHelper.GetString("strRoofEdgeListValley"),
                                                        ResourceHelper.GetString("strRoofEdgeListHole")},
                                                        -1);

					item.Group = group;
					item.BackColor = Color.WhiteSmoke;
					item.ForeColor = Color.Black;

					listView1.Items.Add(item);
				
					foreach (RoofValues element in story.objects)
					{
						// Each of the eight numbers goes through Util.Round with two digits and is
						// then formatted with "G".
						item = new ListViewItem(new string[]{
							                                 element.name,
                                                             Util.Round(element.vergeLeft, 2).ToString("G"),
                                                             Util.Round(element.vergeRight, 2).ToString("G"), 
                                                             Util.Round(element.eaves, 2).ToString("G"), 
                                                             Util.Round(element.ridge, 2).ToString("G"),  
                                                             Util.Round(element.halfRidge, 2).ToString("G"),
                                                             Util.Round(element.angle, 2).ToString("G"),
                                                             Util.Round(element.valley, 2).ToString("G"),
                                                             Util.Round(element.hole, 2).ToString("G")}, 
                                                             -1);
					
						item.Group = group;
						listView1.Items.Add(item);
						

						// Dormer rows follow their roof's row within the same story group.
						foreach (DormerValues subelement in element.dormers)
						{
					
							item = new ListViewItem(new string[]{
							                                     subelement.name,
							                                     Util.Round(subelement.vergeLeft, 2).ToString("G"), 
							                                     Util.Round(subelement.vergeRight, 2).ToString("G"),
							                                     Util.Round(subelement.eaves, 2).ToString("G"),
							                                     Util.Round(subelement.ridge, 2).ToString("G"),
							                                     Util.Round(subelement.halfRidge, 2).ToString("G"),
							                                     Util.Round(subelement.angle, 2).ToString("G"),
							                                     Util.Round(subelement.valley, 2).ToString("G"),
							                                     Util.Round(subelement.hole, 2).ToString("G")}, 
							                                     -1);
					
							item.Group = group;

							listView1.Items.Add(item);
						}
					}
					// The group is added to the view after its items already reference it.
					listView1.Groups.Add(group);
				}
			}
			catch (Exception exception)
			{
				// Only the stack trace is logged; rows added before the failure stay in the list.
				Logging.Log(this, exception.StackTrace, LoggingType.Error);
			}
			#endregion
		}
	}
}
