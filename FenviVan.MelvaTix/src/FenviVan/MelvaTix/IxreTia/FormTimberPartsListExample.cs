using Brivelin.CyNcStruct;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>The timber parts of a structure tree: one row a bough, with its name and its number of solids.</summary>
	public class FormTimberPartsListExample : System.Windows.Forms.Form
	{
		private ListView lvParts;

		public FormTimberPartsListExample()
		{
			lvParts = new ListView();
			lvParts.Name = "lvParts";
			lvParts.Dock = DockStyle.Fill;
			lvParts.View = View.Details;
			lvParts.Columns.Add("Name", 200);
			lvParts.Columns.Add("Solids", 80);
			Controls.Add(lvParts);
			Text = "Timber parts list";
			StartPosition = FormStartPosition.CenterParent;
		}

		public FormTimberPartsListExample(NcTree tree)
			: this()
		{
			NcBaseNode root = tree.Root as NcBaseNode;
			if (root == null) {
				return;
			}
			foreach (NcBaseNode part in root.Clients) {
				lvParts.Items.Add(new ListViewItem(new string[] { part.Name, part.Solids.Count.ToString() }));
			}
		}
	}
}
