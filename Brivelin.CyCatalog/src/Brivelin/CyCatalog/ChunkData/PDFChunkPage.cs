/*
 * Edits a symbol's PDF chunk, which holds the raw bytes of a PDF file. ReadChunk keeps the chunk
 * bytes and shows their count. The browse button puts a chosen path in the text box, starting in
 * the folder of the dialog's symbol file. WriteChunk reads the named file in full, or reuses the
 * bytes read earlier when no path is given.
 */
using System.IO;
using System.Windows.Forms;

using Brivelin.CyUtil.IO;

namespace Brivelin.CyCatalog.ChunkData
{
    /// <summary>
    /// Data page for the PDF chunk of a symbol: the product sheet, taken from a PDF file.
    /// </summary>
    public class PDFChunkPage : ChunkDataPage
    {
        static readonly FourCC PdfChunkID = new FourCC("PDF ");

        /// <summary>
        /// Used only for its SymbolFileName, which sets the browse dialog's starting folder.
        /// </summary>
        readonly SymbolChunkEditDialog fDialog;
        byte[] fPdfData;
        TextBox txtPdfFile;
        Label lblPdfSize;

        public PDFChunkPage(SymbolChunkEditDialog dialog)
            : base(PdfChunkID, ResourceHelper.GetString("strPDFChunk"))
        {
            this.fDialog = dialog;
            Label label = new Label();
            label.Text = ResourceHelper.GetString("strPdfFile");
            label.SetBounds(4, 8, 100, 20);
            this.txtPdfFile = new TextBox();
            this.txtPdfFile.Name = "txtPdfFile";
            this.txtPdfFile.SetBounds(108, 4, 212, 20);
            Button browse = new Button();
            browse.Text = "...";
            browse.SetBounds(324, 3, 28, 22);
            browse.Click += this.OnBrowse;
            this.lblPdfSize = new Label();
            this.lblPdfSize.SetBounds(108, 32, 244, 20);
            this.Controls.AddRange(new Control[] { label, this.txtPdfFile, browse, this.lblPdfSize });
            this.Size = new System.Drawing.Size(360, 60);
        }

        void OnBrowse(object sender, System.EventArgs e)
        {
            using (OpenFileDialog openDialog = new OpenFileDialog())
            {
                openDialog.Filter = "PDF (*.pdf)|*.pdf";
                if (!string.IsNullOrEmpty(this.fDialog.SymbolFileName))
                    openDialog.InitialDirectory = Path.GetDirectoryName(Path.GetFullPath(this.fDialog.SymbolFileName));
                // Only OK changes the path; cancelling leaves the text box as it was.
                if (openDialog.ShowDialog(this) == DialogResult.OK)
                    this.txtPdfFile.Text = openDialog.FileName;
            }
        }

        public override void ReadChunk(FileChunk fileChunk)
        {
            this.fPdfData = fileChunk.ChunkData;
            // A chunk of 2048 bytes shows "2048 bytes".
            this.lblPdfSize.Text = string.Format("{0} bytes", this.fPdfData.Length);
        }

        /// <summary>
        /// The chunk holds the chosen PDF file; without a chosen file it keeps the data read.
        /// </summary>
        public override FileChunk WriteChunk()
        {
            // Any path in the box is read again on each call and replaces the held bytes, and
            // errors from ReadAllBytes reach the caller.
            if (this.txtPdfFile.Text.Length > 0)
                this.fPdfData = File.ReadAllBytes(this.txtPdfFile.Text);
            // With no chunk read and no file named, there is nothing to store, so null is returned
            // instead of a chunk.
            if (this.fPdfData == null)
                return null;
            return new FileChunk(PdfChunkID, this.fPdfData);
        }
    }
}
