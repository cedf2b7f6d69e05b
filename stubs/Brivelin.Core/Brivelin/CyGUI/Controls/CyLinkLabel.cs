// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>A link label that opens its address when clicked.</summary>
	public class CyLinkLabel : LinkLabel
	{
		private string link = string.Empty;

		/// <summary>Shows the text (the address where there is none) and keeps the address.</summary>
		public void SetValues(string link, string text)
		{
			this.link = link ?? string.Empty;
			Text = string.IsNullOrEmpty(text) ? this.link : text;
		}

		protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
		{
			base.OnLinkClicked(e);
			if (link.Length > 0)
				System.Diagnostics.Process.Start(link);
		}
	}
}
