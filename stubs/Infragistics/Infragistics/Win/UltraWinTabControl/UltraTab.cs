// Stand-in for the Infragistics WinForms controls.
namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// One tab of an <see cref="UltraTabControl"/>: its caption and its page.
	/// </summary>
	public class UltraTab
	{
		public string Text { get; set; }

		public UltraTabPageControl TabPage { get; set; }

		public string ForceApplyResources { get; set; }
	}
}
