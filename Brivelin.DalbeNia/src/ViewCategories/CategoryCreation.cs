/*
 * Dialog that asks for a view category name. Closing with OK and a non-empty name adds a new
 * ViewCategory to the document. A name that already exists shows a message and keeps the dialog
 * open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.ViewCategories;
using Brivelin.DalbeNia.Resources;
using Brivelin.CyGUI.Base;
using Infragistics.Win.UltraWinEditors;

namespace Brivelin.DalbeNia.ViewCategories
{
  public class CategoryCreation : CyDialog
  {
    readonly Document _document;

    private IContainer components;
    private System.Windows.Forms.Label label1;
    private UltraTextEditor txtCategoryName;

    public CategoryCreation(Document doc) {

      this._document = doc;

      InitializeComponent();
      // Set after InitializeComponent, which creates the text box.
      initiallyFocusedControl = txtCategoryName;
    }

    protected override void OnClosing(CancelEventArgs e) {
      if (DialogResult == DialogResult.OK && txtCategoryName.Text != String.Empty) {
        // Names are compared with ordinal, case-sensitive equality, so "Kitchen" and "kitchen"
        // count as different categories.
        if (_document.ViewCategories.Find(x => x.ViewCategoryName == txtCategoryName.Text) == null)
          _document.ViewCategories.Add(new ViewCategory(txtCategoryName.Text));
        else {
          MessageBox.Show(Strings.strViewCategorieNameExists,
            Strings.strViewCategories, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          e.Cancel = true;
        }
      }
      // The base is called even when cancelling, so its handlers still see e.Cancel.
      base.OnClosing(e);
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(CategoryCreation));
      this.label1 = new System.Windows.Forms.Label();
      this.txtCategoryName = new UltraTextEditor();
      ((ISupportInitialize)this.txtCategoryName).BeginInit();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // txtCategoryName
      // 
      resources.ApplyResources(this.txtCategoryName, "txtCategoryName");
      this.txtCategoryName.Name = "txtCategoryName";
      // 
      // CategoryCreation
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.txtCategoryName);
      this.Controls.Add(this.label1);
      this.Name = "CategoryCreation";
      this.Controls.SetChildIndex(this.label1, 0);
      this.Controls.SetChildIndex(this.txtCategoryName, 0);
      ((ISupportInitialize)this.txtCategoryName).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
