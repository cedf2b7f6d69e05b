// Stand-in for the program's missing core framework.
using System.Drawing;

namespace Brivelin.CyCore.Export
{
	/// <summary>The page that shows a report's settings in the export dialog.</summary>
	public class ReportDataPage : Brivelin.CyGUI.Base.CyPageNode
	{
		public Image TreeImage { get; set; }

		public Image ListImage { get; set; }

		/// <summary>The report data that the page shows and edits.</summary>
		public ReportData DataReference { get; private set; }

		/// <summary>The general page of a report: the file it is written to.</summary>
		public void SetDataReference(ReportData data)
		{
			DataReference = data;
			if (control == null)
			{
				control = new ReportDataControl { Dock = System.Windows.Forms.DockStyle.Top };
				Controls.Add(control);
			}
			control.ReportSettings = data;
		}

		private ReportDataControl control;
	}
}
