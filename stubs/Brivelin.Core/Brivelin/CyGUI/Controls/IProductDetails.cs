// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// The details of a catalogue product: product and company with their links, and a PDF sheet.
	/// </summary>
	public interface IProductDetails
	{
		string Product { get; set; }
		string ProductLink { get; set; }
		string ProductLinkText { get; set; }
		string Company { get; set; }
		string CompanyLink { get; set; }
		string CompanyLinkText { get; set; }
		byte[] PdfData { get; set; }
	}
}
