/*
 * Shows the warnings gathered during an import as read-only text. After the base initialization,
 * the report is built from the ImportData in Data, or a short error text is shown if Data is
 * anything else.
 */
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using System.Text;
using System;
using AcpDialogs;

namespace Brivelin.PlugIns.AcpLoader
{
    /// <summary>
    /// Dialog to show warnings.
    /// </summary>
    public partial class WarningsDialog : CyDialog
    {
        #region Constructors

        /// <summary>
        /// Initializes a new WarningsDialog.
        /// </summary>
        public WarningsDialog()
            : base()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Initializes the dialog.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
        {
            base.OnInitDialog(sender, e);
            ShowWarnings();
        }

        #endregion

        private void ShowWarnings()
        {
            ImportData impData = this.Data as ImportData;
            if (impData == null)
            {
                txtReport.Text = "Internal error.";
                return;
            }

            // Layout: header resource, line break, file name, empty line, then each warning
            // followed by an empty line. For example, two warnings give header, name, blank, w1,
            // blank, w2, blank.
            StringBuilder sb = new StringBuilder(ResourceHelper.GetString("strWarningsImportFile"));
            sb.Append(Environment.NewLine);
            sb.AppendLine(impData.FileName);
            sb.AppendLine();
            foreach (string wrn in impData.Warnings)
            {
                sb.AppendLine(wrn);
                sb.AppendLine();
            }

            txtReport.Text = sb.ToString();
        }
    }
}
