// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyCore.Licensing
{
    /// <summary>The trial dialog: tells that the trial period has ended; Continue or Cancel.</summary>
    public class RhinoTrialDialog : Form
    {
        public RhinoTrialDialog()
        {
            Text = Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(360, 130);
            int daysLeft = LicenseHelper.TrialDaysLeft(Application.AppGuid);
            var message = new Label
            {
                Name = "message",
                Location = new Point(12, 12),
                Size = new Size(336, 60),
                Text = daysLeft > 0
                    ? string.Format("This is a trial version. {0} days left.", daysLeft)
                    : "The trial period has expired. A licence is needed to go on.",
            };
            var continueButton = new Button { Name = "continue", Text = "Continue", DialogResult = DialogResult.OK, Location = new Point(180, 90) };
            var cancelButton = new Button { Name = "cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(270, 90) };
            Controls.AddRange(new Control[] { message, continueButton, cancelButton });
            AcceptButton = continueButton;
            CancelButton = cancelButton;
        }
    }
}
