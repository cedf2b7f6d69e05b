// Stand-in for the Infragistics WinForms controls.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// A tab control: a row of tab buttons over the page of the selected tab.
	/// </summary>
	public class UltraTabControl : Panel, ISupportInitialize
	{
		private readonly UltraTabsCollection tabs = new UltraTabsCollection();
		private readonly FlowLayoutPanel header = new FlowLayoutPanel();
		private UltraTab selectedTab;

		public UltraTabControl()
		{
			this.header.Dock = DockStyle.Top;
			this.header.Height = 28;
			this.Controls.Add(this.header);
			this.tabs.Changed += delegate { this.RebuildHeader(); };
		}

		public UltraTabsCollection Tabs
		{
			get { return this.tabs; }
		}

		public UltraTabSharedControlsPage SharedControlsPage { get; set; }

		public UltraTab SelectedTab
		{
			get { return this.selectedTab; }
			set
			{
				this.selectedTab = value;
				foreach (UltraTab tab in this.tabs)
				{
					if (tab.TabPage != null)
					{
						tab.TabPage.Dock = DockStyle.Fill;
						tab.TabPage.Visible = tab == value;
						if (tab == value)
							tab.TabPage.BringToFront();
					}
				}
			}
		}

		private void RebuildHeader()
		{
			this.header.Controls.Clear();
			foreach (UltraTab tab in this.tabs)
			{
				UltraTab current = tab;
				Button button = new Button();
				button.Text = tab.Text;
				button.AutoSize = true;
				button.Click += delegate { this.SelectedTab = current; };
				this.header.Controls.Add(button);
			}
			if (this.tabs.Count > 0)
				this.SelectedTab = this.tabs[0];
		}

		public void BeginInit() { }

		public void EndInit() { }
	}
}
