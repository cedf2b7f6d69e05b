/*
 * Holds the display settings of a 2D plan child and provides the dialog page that edits them. The
 * settings are a scale, exact and contour representation of 3D objects, section flags, a
 * fixed-scale flag and a transparency flag. This class's serialization constructor and
 * GetObjectData read and write only FixedScale and Transparent. All seven settings travel through
 * the copy constructor and CopyValuesTo. The page's UpdateDialogData moves values either from the
 * controls into the properties or from the properties into the controls. Its updatingDialogData
 * flag makes calls that arrive during an update return without doing anything.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.SpecialSymbol;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;

using Infragistics.Win.UltraWinEditors;

namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
 [System.Serializable]
 public class PlanChild2DProperties: BaseProperties,ICyDialogPageProvider,ICyDialogDefaultsProvider
 {private BPlanChild planChild;private double scale=50.0;private bool exact3DObjects=false;private bool contour3DObjects=true;private bool sectionHiddenLine=false;private bool sectionView=false;private bool fixedScale=true;private bool transparent=false;public PlanChild2DProperties(): base(typeof(BPlanChild2D))
 {}public PlanChild2DProperties(PlanChild2DProperties source): base(source)
 {this.fixedScale=source.fixedScale;this.transparent=source.transparent;this.scale=source.scale;this.exact3DObjects=source.exact3DObjects;this.contour3DObjects=source.contour3DObjects;this.sectionHiddenLine=source.sectionHiddenLine;this.sectionView=source.sectionView;
 }protected PlanChild2DProperties(SerializationInfo info,StreamingContext context): base(info,context)
 {this.fixedScale=(bool)info.GetValue("FixedScale",typeof(bool));this.transparent=(bool)info.GetValue("Transparent",typeof(bool));
 }public override void GetObjectData(SerializationInfo info,StreamingContext context)
 {base.GetObjectData(info,context);info.AddValue("FixedScale",this.fixedScale);info.AddValue("Transparent",this.transparent);
 }public double Scale
 {get
 {return this.scale;}set
 {this.scale=value;}}public bool Exact3DObjects
 {get
 {return this.exact3DObjects;}set
 {this.exact3DObjects=value;}}public bool Contour3DObjects
 {get
 {return this.contour3DObjects;}set
 {this.contour3DObjects=value;}}public bool SectionHiddenLine
 {get
 {return this.sectionHiddenLine;}set
 {this.sectionHiddenLine=value;}}public bool SectionView
 {get
 {return this.sectionView;}set
 {this.sectionView=value;}}public bool FixedScale
 {get
 {return this.fixedScale;}set
 {this.fixedScale=value;}}public BPlanChild PlanChild
 {get
 {return this.planChild;}set
 {if(value!=null)
 {this.planChild=value;}}}public override void CopyValuesTo(CyDialogData destination)
 {if(destination==null)throw new BaseArgumentNullException("destination");
 // Copying onto itself does nothing.
 if(destination==this)return;
 PlanChild2DProperties target=destination as PlanChild2DProperties;
 // A destination of any other CyDialogData type is rejected with an exception rather than partly
 // filled.
 if(target==null)throw new BaseArgumentException("Parameter has not type 'PlanChild2DProperties'.","destination");
 target.fixedScale=this.fixedScale;target.transparent=this.transparent;target.scale=this.scale;target.exact3DObjects=this.exact3DObjects;target.contour3DObjects=this.contour3DObjects;target.sectionHiddenLine=this.sectionHiddenLine;target.sectionView=this.sectionView;
 }public bool AddDialogPages(CyDialogPageArgs args)
 {if(args==null)return false;
 // The page is bound to this object, so its UpdateDialogData reads and writes these fields.
 PlanChild2DPropertiesPage page=new PlanChild2DPropertiesPage();
 page.SetDataReference(this);
 page.ListImage=ResourceHelper.LoadBitmap("imgPlanChild2DProperties32");
 page.TreeImage=ResourceHelper.LoadBitmap("imgPlanChild2DProperties16");
 // The page goes under the parent node when one is given, otherwise at the top level of the
 // container.
 if(args.ParentPageNode!=null)args.ParentPageNode.PageNodes.Add(page);else
 args.PageContainer.PageNodes.Add(page);
 return true;
 }public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
 {if(eventArgs.ConfigCategory==null)return false;
 // Nothing is read here; a present configuration category simply reports success.
 return true;
 }public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
 {CyConfigCategory configCategory=eventArgs.ConfigCategory;
 // Only persists the configuration's pending changes; no values of this class are written to it.
 if(configCategory==null)return false;return configCategory.Configuration.PersistChanges();
 }public override object Clone()
 {return new PlanChild2DProperties(this);
 }}
 /// <summary>
 /// Dialog page for PlanChild2DProperties. The entries of scaleValues line up by index with the six
 /// items of cboScale, and entry 0 is Constant.DoubleZero.
 /// </summary>
 public class PlanChild2DPropertiesPage: CyUserDialogPage
 {private double[]scaleValues=new double[]{Brivelin.CyMath.Constant.DoubleZero
 ,0.0001,0.001,0.005,0.01,0.02};private Infragistics.Win.Misc.UltraGroupBox grpScale;private System.Windows.Forms.Label lblScale;private UltraCheckEditor chkScaleEdit;private System.Windows.Forms.ComboBox cboScale;private Brivelin.CyGUI.Controls.NumericEditor numScale;private Infragistics.Win.Misc.UltraGroupBox grpSectionOptions;private UltraCheckEditor chkSectionHiddenLine;private Infragistics.Win.Misc.UltraGroupBox grpMeshRepr;private UltraCheckEditor chkExactRepr;private System.Windows.Forms.RadioButton rbtnContour;private System.Windows.Forms.RadioButton rbtnMesh;private UltraCheckEditor chkFixedScale;
 public PlanChild2DPropertiesPage()
 {this.InitializeComponent();
 }
 #region Component Designer generated code
 private System.ComponentModel.IContainer components=null;
 protected override void Dispose(bool disposing)
 {if(disposing)
 {if(this.components!=null)this.components.Dispose();}base.Dispose(disposing);

}private void InitializeComponent()
 {System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(PlanChild2DPropertiesPage));this.grpScale=new Infragistics.Win.Misc.UltraGroupBox();this.chkFixedScale=new Infragistics.Win.UltraWinEditors.UltraCheckEditor();this.chkScaleEdit=new Infragistics.Win.UltraWinEditors.UltraCheckEditor();this.cboScale=new System.Windows.Forms.ComboBox();this.lblScale=new System.Windows.Forms.Label();this.numScale=new Brivelin.CyGUI.Controls.NumericEditor();this.grpSectionOptions=new Infragistics.Win.Misc.UltraGroupBox();this.chkSectionHiddenLine=new Infragistics.Win.UltraWinEditors.UltraCheckEditor();this.grpMeshRepr=new Infragistics.Win.Misc.UltraGroupBox();this.chkExactRepr=new Infragistics.Win.UltraWinEditors.UltraCheckEditor();this.rbtnContour=new System.Windows.Forms.RadioButton();this.rbtnMesh=new System.Windows.Forms.RadioButton();((System.ComponentModel.ISupportInitialize)(this.grpScale)).BeginInit();this.grpScale.SuspendLayout();((System.ComponentModel.ISupportInitialize)(this.numScale)).BeginInit();((System.ComponentModel.ISupportInitialize)(this.grpSectionOptions)).BeginInit();this.grpSectionOptions.SuspendLayout();((System.ComponentModel.ISupportInitialize)(this.grpMeshRepr)).BeginInit();this.grpMeshRepr.SuspendLayout();((System.ComponentModel.ISupportInitialize)(this)).BeginInit();this.SuspendLayout();
 this.grpScale.Controls.Add(this.chkFixedScale);this.grpScale.Controls.Add(this.chkScaleEdit);this.grpScale.Controls.Add(this.cboScale);this.grpScale.Controls.Add(this.lblScale);this.grpScale.Controls.Add(this.numScale);resources.ApplyResources(this.grpScale,"grpScale");this.grpScale.Name="grpScale";
 resources.ApplyResources(this.chkFixedScale,"chkFixedScale");this.chkFixedScale.Name="chkFixedScale";this.chkFixedScale.CheckedChanged+=new System.EventHandler(this.chkFixedScale_CheckedChanged);
 resources.ApplyResources(this.chkScaleEdit,"chkScaleEdit");this.chkScaleEdit.Name="chkScaleEdit";this.chkScaleEdit.CheckedChanged+=new System.EventHandler(this.chkScaleEdit_CheckedChanged);
 this.cboScale.DropDownStyle=System.Windows.Forms.ComboBoxStyle.DropDownList;resources.ApplyResources(this.cboScale,"cboScale");this.cboScale.Items.AddRange(new object[]{
 resources.GetString("cboScale.Items"),
 resources.GetString("cboScale.Items1"),
 resources.GetString("cboScale.Items2"),
 resources.GetString("cboScale.Items3"),
 resources.GetString("cboScale.Items4"),
 resources.GetString("cboScale.Items5")});this.cboScale.Name="cboScale";this.cboScale.SelectedIndexChanged+=new System.EventHandler(this.OnControlChanged);
 resources.ApplyResources(this.lblScale,"lblScale");this.lblScale.Name="lblScale";
 this.numScale.BackColor=System.Drawing.Color.Transparent;resources.ApplyResources(this.numScale,"numScale");this.numScale.MaxValue=10000;this.numScale.MinValue=1.0;this.numScale.Name="numScale";this.numScale.Validated+=new System.EventHandler(this.OnControlChanged);
 this.grpSectionOptions.Controls.Add(this.chkSectionHiddenLine);resources.ApplyResources(this.grpSectionOptions,"grpSectionOptions");this.grpSectionOptions.Name="grpSectionOptions";
 resources.ApplyResources(this.chkSectionHiddenLine,"chkSectionHiddenLine");this.chkSectionHiddenLine.Name="chkSectionHiddenLine";this.chkSectionHiddenLine.CheckedChanged+=new System.EventHandler(this.chkSectionHiddenLine_CheckedChanged);
 this.grpMeshRepr.Controls.Add(this.chkExactRepr);this.grpMeshRepr.Controls.Add(this.rbtnContour);this.grpMeshRepr.Controls.Add(this.rbtnMesh);resources.ApplyResources(this.grpMeshRepr,"grpMeshRepr");this.grpMeshRepr.Name="grpMeshRepr";
 resources.ApplyResources(this.chkExactRepr,"chkExactRepr");this.chkExactRepr.Name="chkExactRepr";this.chkExactRepr.CheckedChanged+=new System.EventHandler(this.chkExactRepr_CheckedChanged);
 resources.ApplyResources(this.rbtnContour,"rbtnContour");this.rbtnContour.Name="rbtnContour";this.rbtnContour.CheckedChanged+=new System.EventHandler(this.OnControlChanged);
 resources.ApplyResources(this.rbtnMesh,"rbtnMesh");this.rbtnMesh.Name="rbtnMesh";this.rbtnMesh.TabStop=true;this.rbtnMesh.CheckedChanged+=new System.EventHandler(this.OnControlChanged);
 this.Controls.Add(this.grpSectionOptions);this.Controls.Add(this.grpMeshRepr);this.Controls.Add(this.grpScale);this.Name="PlanChild2DPropertiesPage";resources.ApplyResources(this,"$this");((System.ComponentModel.ISupportInitialize)(this.grpScale)).EndInit();this.grpScale.ResumeLayout(false);this.grpScale.PerformLayout();((System.ComponentModel.ISupportInitialize)(this.numScale)).EndInit();((System.ComponentModel.ISupportInitialize)(this.grpSectionOptions)).EndInit();this.grpSectionOptions.ResumeLayout(false);((System.ComponentModel.ISupportInitialize)(this.grpMeshRepr)).EndInit();this.grpMeshRepr.ResumeLayout(false);((System.ComponentModel.ISupportInitialize)(this)).EndInit();this.ResumeLayout(false);

}

#endregion
/// <summary>
/// With true, control values are written into the properties and DataChanged is returned. With
/// false, the controls are filled from the properties and DialogRefreshed is returned.
/// </summary>
protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
{if(this.updatingDialogData)
{return UpdateDialogDataResult.NoChanges;}PlanChild2DProperties props=this.Data as PlanChild2DProperties;
// Without bound PlanChild2DProperties data the page reports Error and touches no control.
if(props==null)
{return UpdateDialogDataResult.Error;
}if(props.SectionView)
{this.grpSectionOptions.Visible=true;this.chkSectionHiddenLine.Visible=true;
}this.updatingDialogData=true;
UpdateDialogDataResult returnValue;
if(updateDialogData)
{int scaleIndex=this.cboScale.SelectedIndex;if(scaleIndex<0)scaleIndex=0;
// The numeric editor wins when free scale editing is checked. Otherwise the combo picks the value;
// for example, item 3 gives 0.005.
if(this.chkScaleEdit.Checked)
{props.Scale=this.numScale.Value;}else
{props.Scale=this.scaleValues[scaleIndex];}props.FixedScale=this.chkFixedScale.Checked;props.Exact3DObjects=this.chkExactRepr.Checked;props.Contour3DObjects=this.rbtnContour.Checked;
// SectionHiddenLine is only written back for section views.
if(props.SectionView)
{props.SectionHiddenLine=this.chkSectionHiddenLine.Checked;}returnValue=UpdateDialogDataResult.DataChanged;
}else
{this.cboScale.SelectedIndex=GetScaleIndex(props.Scale);this.numScale.Value=props.Scale;
if(this.cboScale.SelectedIndex<0)
{this.chkScaleEdit.Checked=true;}this.chkFixedScale.Checked=props.FixedScale;this.chkExactRepr.Checked=props.Exact3DObjects;
// When exact representation is off, both representation radio buttons are disabled. Toggling
// chkExactRepr enables or disables them through its handler.
if(!props.Exact3DObjects)
{this.rbtnContour.Enabled=false;this.rbtnMesh.Enabled=false;}this.rbtnContour.Checked=props.Contour3DObjects;this.rbtnMesh.Checked=(!props.Contour3DObjects);
if(props.SectionView)
{this.chkSectionHiddenLine.Checked=props.SectionHiddenLine;}returnValue=UpdateDialogDataResult.DialogRefreshed;

}this.cboScale.Enabled=(!this.chkScaleEdit.Checked);this.numScale.Enabled=this.chkScaleEdit.Checked;
// Cleared only on the normal path; the early returns above happen before it is set.
this.updatingDialogData=false;return returnValue;

}private int GetScaleIndex(double scale)
{for(int i=0;i<this.scaleValues.Length;i++)
{if(Util.NearEqual(this.scaleValues[i],scale))return i;}return-1;
 }private void chkExactRepr_CheckedChanged(object sender,System.EventArgs e)
 {this.rbtnContour.Enabled=this.chkExactRepr.Checked;this.rbtnMesh.Enabled=this.chkExactRepr.Checked;
 // The radio buttons follow the exact-representation check before the page reports the change.
 this.OnDialogPageChanged(sender,e);
 }private void OnControlChanged(object sender,System.EventArgs e)
 {this.OnDialogPageChanged(sender,e);
 }private void chkSectionHiddenLine_CheckedChanged(object sender,System.EventArgs e)
 {this.OnDialogPageChanged(sender,e);
 }private void chkFixedScale_CheckedChanged(object sender,System.EventArgs e)
 {this.OnDialogPageChanged(sender,e);
 }private void chkScaleEdit_CheckedChanged(object sender,System.EventArgs e)
 {this.cboScale.Enabled=(!this.chkScaleEdit.Checked);this.numScale.Enabled=this.chkScaleEdit.Checked;
 // Exactly one of the combo and the numeric editor is enabled, matching the editing mode.
 this.OnDialogPageChanged(sender,e);
 }}
}
