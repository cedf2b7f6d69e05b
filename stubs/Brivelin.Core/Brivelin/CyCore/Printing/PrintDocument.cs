// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyCore.Printing
{
    /// <summary>The document that the built-in printing prints the current foil with.</summary>
    public class PrintDocument : System.Drawing.Printing.PrintDocument
    {
        /// <summary>Lets the user choose the printer and its settings for this document.</summary>
        public DialogResult ShowPrintDialog()
        {
            using (var dialog = new PrintDialog { Document = this, UseEXDialog = true })
            {
                return dialog.ShowDialog();
            }
        }
    }
}
