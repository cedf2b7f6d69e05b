/*
 * Shows the element types from QuantitySurvey.GetElementList as a single header-less column of
 * check boxes, each item tagged with its IQuantityNode and checked at first. Ticking or clearing
 * an item adds its node to QuantitySurvey.ElementSnapshot or removes it. The constructor raises
 * the shared ElementListReady flag while it fills the list, so the ItemChecked handler ignores the
 * initial Checked assignments.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.QuantitySurvey
{
	public class QuantityElementsListView : ListView
	{
		private System.ComponentModel.IContainer components;
		private ColumnHeader columnName;

		public QuantityElementsListView()
		{
			// The flag must be set before items are added, because setting Checked on each item
			// raises ItemChecked.
			QuantitySurvey.ElementListReady = true;
			InitializeComponent();
			var list = QuantitySurvey.GetElementList();
			columnName.Width = Width;
			foreach (var item in list)
			{
				var li = new ListViewItem(Application.GetRegisteredBaseObjectName(item.Type));
				// These type names have no registered display name, so fixed resource captions are
				// used instead.
				if (string.IsNullOrEmpty(li.Text))
				{
					if (item.Type.Name == "BBuilding")
						li.Text = Brivelin.CyAEC.ResourceHelper.GetString("strBuildingSingular");
					else if (item.Type.Name == "BStory")
						li.Text = Brivelin.CyAEC.ResourceHelper.GetString("strStoryPlural");
					else if (item.Type.Name == "BRoom")
						li.Text = Brivelin.CyAEC.ResourceHelper.GetString("strRoomPlural");
				}
				li.Tag = item;
				li.Checked = true;
				Items.Add(li);
				View = View.List;
			}
			// From here on, user clicks reach the snapshot.
			QuantitySurvey.ElementListReady = false;
		}

		private void QuantityElementsListView_SizeChanged(object sender, System.EventArgs e)
		{
			// The single column follows the control's width so item text spans the whole row.
			columnName.Width = Width;
		}

		private void QuantityElementsListView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (QuantitySurvey.ElementListReady) return;
			if (!e.Item.Checked)
			{
				QuantitySurvey.ElementSnapshot.Remove((IQuantityNode)e.Item.Tag);
			}
			else
			{
				var qualityNode = (IQuantityNode) e.Item.Tag;
				// Guards against adding the same node twice if it is already in the snapshot.
				if (!QuantitySurvey.ElementSnapshot.Contains(qualityNode))
					QuantitySurvey.ElementSnapshot.Add(qualityNode);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			columnName = new ColumnHeader();
			SuspendLayout();
			CheckBoxes = true;
			Columns.AddRange(new ColumnHeader[] { columnName });
			FullRowSelect = true;
			GridLines = true;
			HeaderStyle = ColumnHeaderStyle.None;
			View = View.Details;
			ItemChecked += new ItemCheckedEventHandler(QuantityElementsListView_ItemChecked);
			SizeChanged += new System.EventHandler(QuantityElementsListView_SizeChanged);
			ResumeLayout(false);
		}
	}
}
