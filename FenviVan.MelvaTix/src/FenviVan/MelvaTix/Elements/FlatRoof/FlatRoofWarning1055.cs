/*
 * A small modal warning dialog that shows a caller-supplied message and caption, an OK button and
 * a checkbox. After the dialog closes, callers can read CallAgain, which is false once the user
 * ticks the checkbox. Control texts and layout come from the form's resources.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FenviVan.MelvaTix.Elements.FlatRoof {
    /// <summary>
    /// Flachdach
    /// </summary>
    public class FlatRoofWarning1055 : System.Windows.Forms.Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clicking it closes a dialog shown with ShowDialog and returns DialogResult.OK.
        /// </summary>
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Label lbMessage;
        /// <summary>
        /// Flachdach
        /// </summary>
        private System.Windows.Forms.CheckBox chkDontCallAgain;
        /// <summary>
        /// Flachdach
        /// </summary>
        public FlatRoofWarning1055() {
            InitializeComponent();
        }

        /// <summary>
        /// Flachdach
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="caption"></param>
        public FlatRoofWarning1055(string msg, string caption) {
            InitializeComponent();

            // InitializeComponent must run first, because it creates lbMessage and applies the
            // resource texts that these two lines then override.
            this.Text = caption;
            lbMessage.Text = msg;
        }

        /// <summary>
        /// Flachdach
        /// </summary>
        public bool CallAgain {
            get {
                // Inverted, so an unticked checkbox, the initial state, yields true.
                return !this.chkDontCallAgain.Checked;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlatRoofWarning1055));
            this.btOK = new System.Windows.Forms.Button();
            this.lbMessage = new System.Windows.Forms.Label();
            this.chkDontCallAgain = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btOK
            // 
            resources.ApplyResources(this.btOK, "btOK");
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Name = "btOK";
            this.btOK.UseVisualStyleBackColor = true;
            // 
            // lbMessage
            // 
            resources.ApplyResources(this.lbMessage, "lbMessage");
            this.lbMessage.Name = "lbMessage";
            // 
            // chkDontCallAgain
            // 
            resources.ApplyResources(this.chkDontCallAgain, "chkDontCallAgain");
            this.chkDontCallAgain.Name = "chkDontCallAgain";
            this.chkDontCallAgain.UseVisualStyleBackColor = true;
            // 
            // FlatRoofWarning1055
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkDontCallAgain);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.btOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FlatRoofWarning1055";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
