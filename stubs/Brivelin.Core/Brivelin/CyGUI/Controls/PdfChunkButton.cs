// Stand-in for the program's missing core framework.
using System;
using System.IO;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>A button that opens the PDF data sheet it holds.</summary>
	public class PdfChunkButton : Button
	{
		private byte[] pdfChunk;

		/// <summary>The data sheet's bytes (null: none, the button is disabled).</summary>
		public byte[] PdfChunk
		{
			get { return pdfChunk; }
			set
			{
				pdfChunk = value;
				Enabled = value != null && value.Length > 0;
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (pdfChunk == null || pdfChunk.Length == 0)
				return;
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".pdf");
			File.WriteAllBytes(path, pdfChunk);
			System.Diagnostics.Process.Start(path);
		}
	}
}
