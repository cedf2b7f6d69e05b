using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using AcpDialogs;
using AcpImport;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.AcpLoader
{
  /// <summary>
  /// Dialog for viewing the ACP-Import.
  /// </summary>
  public class AcpImportDialog : CyDialog
  {
    //-----------------------
    // Instance Variables

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Instance variables
    private GroupBox grpProjectInfo;
    private GroupBox grpPreview;
    private GroupBox grpCommon;
    private Label lblName;
    private Label lblNameValue;
    private Label lblFile;
    private Brivelin.CyGUI.Controls.PathLabel lblFilePath;
    private PictureBox pic3DPreview;
    private PictureBox pic2DPreview;
    private Button btnSettings;
    private ProjectInfoTree acpInfoTree;
    private Button btnExtendedData;
    #endregion

    #region Constructors
    /// <summary>
    /// Creates a new instance of AcpImportDialog.
    /// </summary>
    public AcpImportDialog()
      : base(DialogCreateFlags.OWNERCENTER | DialogCreateFlags.APPLY | DialogCreateFlags.CANCEL)
    {
      // initialize controls
      InitializeComponent();
      // The project tree gets the initial focus; its ProjectInfoChanged event marks the dialog as
      // changed.
      initiallyFocusedControl = acpInfoTree;

      // add event handlers
      acpInfoTree.ProjectInfoChanged += new EventHandler(OnDialogChanged);
    }   //eo ctor AcpImportDialog
    #endregion
    #region Overriden Methods of CyBaseDialog
    //---------------------------
    /// <summary>
    /// Performs application-defined tasks associated with 
    /// freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
          components.Dispose();
      }   //eo if (disposing)
      base.Dispose(disposing);
    }   //eo method Dispose

    // explicit controls initializing
    //---------------------------
    /// <summary>
    /// Initializes all controls of the dialog according to their data.
    /// </summary>
    protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
    {
      ImportData data = Data as ImportData;
      if (data != null)
      {
        lblFilePath.Text = data.FileName;
        // ProjectInfo is read without a null check, so Initialize must have run on this data
        // first.
        lblNameValue.Text = data.ProjectInfo.Name;

        //------------------
        // set preview images
        if (data.ProjectInfo.PreviewInfo != null)
        {
          // Without PreviewInfo both picture boxes keep the white background set in
          // InitializeComponent.
          pic2DPreview.BackgroundImage = data.ProjectInfo.PreviewInfo.Image;
          pic3DPreview.BackgroundImage = data.ProjectInfo.PreviewInfo.Image3D;
        }   //eo if (data.ProjectInfo.PreviewInfo != null)
      }   //eo if (data != null)
      // Called after the labels and previews are filled.
      base.OnInitDialog (sender, e);
    }   //eo method OnInitDialog
    #endregion
    #region Overriden Methods of CyBaseControl
    //--------------------------
    /// <summary>
    /// Sets control values into the dialog data or sets the dialog data into the controls.
    /// If the parameter updateDialogData is true the dialog data must be updated
    /// according to the current values of the controls. If it is false the 
    /// data is updated into the controls.
    /// </summary>
    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
    {
      //------------
      // allow only one call to this method
      if (updatingDialogData)
        return UpdateDialogDataResult.NOTHING;

      // check data
      ImportData data = Data as ImportData;
      // A missing or foreign data object is reported as an error.
      if (data == null)
        return UpdateDialogDataResult.ERROR;

      //--------
      // refresh controls from data or vice-versa
      updatingDialogData = true;
      UpdateDialogDataResult state;
      if (updateDialogData)
      {
        // Nothing needs copying back: the tree holds data.ProjectInfo itself, so its edits already
        // land in the data.
        state = UpdateDialogDataResult.DATA_UPDATED;
      }   //eo if (updateDialogData)
      else
      {
        // The tree receives the same ProjectInfo instance, not a copy.
        acpInfoTree.ProjectInfo = data.ProjectInfo;

        state = UpdateDialogDataResult.CONTROL_UPDATED;
      }   //eo else
      updatingDialogData = false;
      return state;
    }   //eo method UpdateDialogData
    #endregion
    #region Event Handlers
    //-------------------------
    /// <summary>
    /// Opens the acp preferences dialog.
    /// </summary>
    private void OnSettings(object sender, EventArgs e)
    {
      // Opens the application settings directly at the ACP import/export category.
      Application.Settings.ShowDialog(this, DialogCreateFlags.OWNERCENTER | DialogCreateFlags.APPLY 
                                      | DialogCreateFlags.CANCEL, CyDialogSettingsHeader.CAT_IMPORTEXPORT_ACP);
    }   //eo method OnSettings

    //-------------------------
    /// <summary>
    /// Opens the extended acp import dialog.
    /// </summary>
    private void OnExtendedData(object sender, EventArgs e)
    {
      ImportData data = Data as ImportData;
      // Returns quietly if the dialog has no import data or no extended data.
      if (data == null || data.ExtendedData == null)
        return;

      data.ExtendedData.ShowDialog(this);
    }   //eo method OnExtendedData
    #endregion

    #region Initialize Components
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AcpImportDialog));
      this.grpProjectInfo = new System.Windows.Forms.GroupBox();
      this.grpPreview = new System.Windows.Forms.GroupBox();
      this.pic3DPreview = new System.Windows.Forms.PictureBox();
      this.pic2DPreview = new System.Windows.Forms.PictureBox();
      this.grpCommon = new System.Windows.Forms.GroupBox();
      this.btnSettings = new System.Windows.Forms.Button();
      this.lblNameValue = new System.Windows.Forms.Label();
      this.lblName = new System.Windows.Forms.Label();
      this.lblFile = new System.Windows.Forms.Label();
      this.lblFilePath = new Brivelin.CyGUI.Controls.PathLabel();
      this.btnExtendedData = new System.Windows.Forms.Button();
      this.acpInfoTree = new AcpImport.ProjectInfoTree();
      this.grpProjectInfo.SuspendLayout();
      this.grpPreview.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pic3DPreview)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic2DPreview)).BeginInit();
      this.grpCommon.SuspendLayout();
      this.SuspendLayout();
      // 
      // grpProjectInfo
      // 
      this.grpProjectInfo.Controls.Add(this.acpInfoTree);
      resources.ApplyResources(this.grpProjectInfo, "grpProjectInfo");
      this.grpProjectInfo.Name = "grpProjectInfo";
      this.grpProjectInfo.TabStop = false;
      // 
      // grpPreview
      // 
      this.grpPreview.Controls.Add(this.pic3DPreview);
      this.grpPreview.Controls.Add(this.pic2DPreview);
      resources.ApplyResources(this.grpPreview, "grpPreview");
      this.grpPreview.Name = "grpPreview";
      this.grpPreview.TabStop = false;
      // 
      // pic3DPreview
      // 
      this.pic3DPreview.BackColor = System.Drawing.Color.White;
      resources.ApplyResources(this.pic3DPreview, "pic3DPreview");
      this.pic3DPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pic3DPreview.Name = "pic3DPreview";
      this.pic3DPreview.TabStop = false;
      // 
      // pic2DPreview
      // 
      this.pic2DPreview.BackColor = System.Drawing.Color.White;
      resources.ApplyResources(this.pic2DPreview, "pic2DPreview");
      this.pic2DPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pic2DPreview.Name = "pic2DPreview";
      this.pic2DPreview.TabStop = false;
      // 
      // grpCommon
      // 
      this.grpCommon.Controls.Add(this.btnExtendedData);
      this.grpCommon.Controls.Add(this.btnSettings);
      this.grpCommon.Controls.Add(this.lblNameValue);
      this.grpCommon.Controls.Add(this.lblName);
      this.grpCommon.Controls.Add(this.lblFile);
      this.grpCommon.Controls.Add(this.lblFilePath);
      resources.ApplyResources(this.grpCommon, "grpCommon");
      this.grpCommon.Name = "grpCommon";
      this.grpCommon.TabStop = false;
      // 
      // btnSettings
      // 
      resources.ApplyResources(this.btnSettings, "btnSettings");
      this.btnSettings.Name = "btnSettings";
      this.btnSettings.UseVisualStyleBackColor = true;
      this.btnSettings.Click += new System.EventHandler(this.OnSettings);
      // 
      // lblNameValue
      // 
      resources.ApplyResources(this.lblNameValue, "lblNameValue");
      this.lblNameValue.Name = "lblNameValue";
      // 
      // lblName
      // 
      resources.ApplyResources(this.lblName, "lblName");
      this.lblName.Name = "lblName";
      // 
      // lblFile
      // 
      resources.ApplyResources(this.lblFile, "lblFile");
      this.lblFile.Name = "lblFile";
      // 
      // lblFilePath
      // 
      resources.ApplyResources(this.lblFilePath, "lblFilePath");
      this.lblFilePath.Name = "lblFilePath";
      // 
      // btnExtendedData
      // 
      resources.ApplyResources(this.btnExtendedData, "btnExtendedData");
      this.btnExtendedData.Name = "btnExtendedData";
      this.btnExtendedData.UseVisualStyleBackColor = true;
      this.btnExtendedData.Click += new System.EventHandler(this.OnExtendedData);
      // 
      // acpInfoTree
      // 
      this.acpInfoTree.CheckBoxes = true;
      resources.ApplyResources(this.acpInfoTree, "acpInfoTree");
      this.acpInfoTree.Name = "acpInfoTree";
      // 
      // AcpImportDialog
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.grpCommon);
      this.Controls.Add(this.grpProjectInfo);
      this.Controls.Add(this.grpPreview);
      this.Name = "AcpImportDialog";
      this.Controls.SetChildIndex(this.grpPreview, 0);
      this.Controls.SetChildIndex(this.grpProjectInfo, 0);
      this.Controls.SetChildIndex(this.grpCommon, 0);
      this.grpProjectInfo.ResumeLayout(false);
      this.grpPreview.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pic3DPreview)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic2DPreview)).EndInit();
      this.grpCommon.ResumeLayout(false);
      this.grpCommon.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion
  }   //eo class AcpImportDialog
}   //eo namespace Brivelin.PlugIns.AcpLoader
