/*
 * Shows the top-view line and fill properties of a roof window representation in two preview
 * controls, and reports any edit in either preview to the dialog as a non-visual parameter change.
 * When the page is initialised, the properties are copied from the page's Data into the previews.
 * UpdateDialogData itself moves no values between Data and the controls. It only guards against
 * re-entry and checks the data type.
 */
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Brivelin.PlugIns.RoofConstruction.Openings
{
  /// <summary>
  /// Aussehen der Dachfenster Draufsicht
  /// </summary>
  public class RoofWindowRepTopViewPage : CyUserDialogPage
  {
    private SimpleFillPropertiesPreview prvTopViewFillProps;
    private Label lblTopViewFillProps;
    private LinePropertiesPreview prvTopViewLineProps;
    private Label lblTopViewLineProps;
    /// <summary>
    /// InitializeComponent never assigns this container, so it stays null unless something else
    /// sets it.
    /// </summary>
    private IContainer components;

    /// <summary>
    /// Konstruktor
    /// </summary>
    public RoofWindowRepTopViewPage()
    {
      this.InitializeComponent();
      // Both previews share one handler, so a change in either one is reported the same way.
      this.prvTopViewFillProps.PropertiesChanged += new PropertiesChangedEventHandler(this.PropertiesChanged);
      this.prvTopViewLineProps.PropertiesChanged += new PropertiesChangedEventHandler(this.PropertiesChanged);
    }

    /// <summary>
    /// Free the resources
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The null check is needed because components is not created by InitializeComponent.
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Dialog initialisieren
    /// </summary>
    protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
    {
      // If Data has another type, the previews keep their designer values (the fill preview stays
      // null), and base initialisation still runs.
      RoofWindowRepresentationProperties windowRepresentationProperties = this.Data as RoofWindowRepresentationProperties;
      if (windowRepresentationProperties != null)
      {
        this.prvTopViewLineProps.LineProperties = (CyGUI.Drawing.LineProperties) windowRepresentationProperties.TopViewLineProps;
        this.prvTopViewFillProps.FillProperties = (CyGUI.Drawing.FillProperties) windowRepresentationProperties.TopViewFillProps;
      }
      // Base initialisation runs after the previews are filled, so it sees their final values.
      base.OnInitDialogPage(sender, e);
    }

    /// <summary>
    /// Daten in der pData und den Anzeige-Objekten austauschen. 
    /// Wird auch verwendet, um den Textanzeigemodus umzuschalten.
    /// Diese Funktion muss ueberschrieben werden, 
    /// falls zusaetzliche Steuerelemente eingefaegt werden.
    /// </summary>
    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
    {
      // A nested call made while the flag is set returns INVALID_DATA instead of running again.
      if (this.updatingDialogData)
        return UpdateDialogDataResult.INVALID_DATA;
      if (!(this.Data is RoofWindowRepresentationProperties))
        return UpdateDialogDataResult.ERROR;
      this.updatingDialogData = true;
      // true yields UPDATED and false yields DISPLAYED, without exchanging any control values.
      UpdateDialogDataResult dialogDataResult = updateDialogData ? UpdateDialogDataResult.UPDATED : UpdateDialogDataResult.DISPLAYED;
      this.updatingDialogData = false;
      return dialogDataResult;
    }

    /// <summary>
    /// Wird aufgerufen, wenn sich die Eigenschaften einer Vorschau geaendert haben.
    /// </summary>
    private void PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
    {
      // The preview event args are passed on unchanged as plain EventArgs.
      this.OnNonVisualParamChanged(sender, (EventArgs) e);
    }

    /// <summary>
    /// Vom Designer generierter Code - nicht veraendern!
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (RoofWindowRepTopViewPage));
      this.prvTopViewFillProps = new SimpleFillPropertiesPreview();
      this.lblTopViewFillProps = new Label();
      this.prvTopViewLineProps = new LinePropertiesPreview();
      this.lblTopViewLineProps = new Label();
      ((ISupportInitialize) this).BeginInit();
      this.SuspendLayout();
      this.prvTopViewFillProps.Cursor = Cursors.Hand;
      this.prvTopViewFillProps.FillProperties = null;
      componentResourceManager.ApplyResources(this.prvTopViewFillProps, "prvTopViewFillProps");
      this.prvTopViewFillProps.Name = "prvTopViewFillProps";
      componentResourceManager.ApplyResources(this.lblTopViewFillProps, "lblTopViewFillProps");
      this.lblTopViewFillProps.Name = "lblTopViewFillProps";
      this.prvTopViewLineProps.Cursor = Cursors.Hand;
      componentResourceManager.ApplyResources(this.prvTopViewLineProps, "prvTopViewLineProps");
      this.prvTopViewLineProps.Name = "prvTopViewLineProps";
      componentResourceManager.ApplyResources(this.lblTopViewLineProps, "lblTopViewLineProps");
      this.lblTopViewLineProps.Name = "lblTopViewLineProps";
      this.Controls.Add(this.lblTopViewLineProps);
      this.Controls.Add(this.prvTopViewLineProps);
      this.Controls.Add(this.lblTopViewFillProps);
      this.Controls.Add(this.prvTopViewFillProps);
      this.Name = "RoofWindowRepTopViewPage";
      componentResourceManager.ApplyResources(this, "$this");
      ((ISupportInitialize) this).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
