/*
 * Edits a window construction's opening size, parapet height and construction file. It keeps the
 * opening width and height in step with an element width and height that differ from them by the
 * rabbets of the opening properties in the same dialog data. UpdateDialogData copies values
 * between the editors and WindowConstructionProperties. While a copy or a width/height sync runs,
 * the updatingDialogData flag is set, and UpdateDialogData and OnFileChanged return early when
 * they see it. The controls are built either in the constructor or, for a pre-initialized page,
 * later in PostInitialize. OnInitDialogPage subscribes to the sibling opening page's change event,
 * and OnFinishedDialogPage removes that subscription.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyGUI;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyUtil.IO;
using Brivelin.CyGUI.Controls;
using Brivelin.PlugIns.ConstructionalParts.Openings;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.OpeningConstruction
{
  /// <summary>
  /// Property page for <see cref="Brivelin.CyAEC.Elements.OpeningConstruction.WindowConstructionProperties"/>.
  /// </summary>
  public class WindowConstructionPropertiesPage : CyUserDialogPage
  {
    Infragistics.Win.Misc.UltraGroupBox grpDimensions;
    Label lblWidth;
    NumericEditor edtWidth;
    NumericEditor edtHeight;
    Label lblHeight;
    NumericEditor edtParapetHeight;
    Label lblParapetHeight;
    Infragistics.Win.Misc.UltraGroupBox grpElement;
    CatalogFileSelector catalogFileSelector;
    System.Windows.Forms.GroupBox grpDetails;
    NumericEditor numElementHeight;
    NumericEditor numElementWidth;
    Label lblElementHeight;
    Label lblElementWidth;
    ConstructionControl constructionControl;

    /// <summary>
    /// Creates a new page.
    /// </summary>
    public WindowConstructionPropertiesPage()
      : this(false)
    {
    }

    /// <summary>
    /// Initializes this page.
    /// </summary>
    /// <param name="preInitialize"><c>true</c> to read global variables that may be changed by
    /// the containing dialog; <c>false</c> to initialize this page with default sizes.</param>
    public WindowConstructionPropertiesPage(bool preInitialize)
    {
      // On this path only the page size and caption are read now; the editors do not exist until
      // PostInitialize calls InitEditorControls, so nothing may touch them before that call.
      if (preInitialize)
      {
        preInitialized = true;
        // Reads the same "$this" size and text entries that InitializeComponent later applies to
        // the whole page.
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WindowConstructionPropertiesPage));
        preInitSize = (System.Drawing.Size)resources.GetObject("$this.Size");
        preInitText = resources.GetString("$this.Text");
      }
      else
        InitEditorControls();
    }

    /// <summary>
    /// Applies values from global variables to page controls.
    /// </summary>
    public override void PostInitialize()
    {
      base.PostInitialize();
      InitEditorControls();
    }

    /// <summary>
    /// Registers an event handler for the opening's properties page.
    /// </summary>
    /// <param name="sender">See <see cref="CyUserDialogPage.OnInitDialogPage(object,CyInitDialogEventArgs)"/>.</param>
    /// <param name="e">See <see cref="CyUserDialogPage.OnInitDialogPage(object,CyInitDialogEventArgs)"/>.</param>
    protected override void OnInitDialogPage(object sender, Brivelin.CyGUI.Base.CyInitDialogEventArgs e)
    {
      // Changes on the opening page reach OnWidthHeightChanged with that page as sender, which
      // takes the branch that recomputes both opening editors from the element editors.
      OpeningPropertiesPage page = GetOpeningPage() as OpeningPropertiesPage;
      if (page != null)
        page.OpeningPropertiesChanged += new EventHandler(OnWidthHeightChanged);
      base.OnInitDialogPage(sender, e);
    }

    /// <summary>
    /// Copies the state of this page to the associated <see cref="CyAEC.Elements.OpeningConstruction.WindowConstructionProperties"/> and vice versa.
    /// </summary>
    /// <param name="updateDialogData">Indicates the copy direction.</param>
    /// <returns>See base method.</returns>
    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
    {
      // Assigning editor values below raises ValueChanged, and the handlers can lead back here;
      // the flag stops that nested call from copying again.
      if (updatingDialogData)
        return UpdateDialogDataResult.None;
      WindowConstructionProperties props = Data as WindowConstructionProperties;
      if (props == null)
        return UpdateDialogDataResult.Error;
      // Set before any editor is touched, so change events raised by the assignments below are
      // ignored by OnFileChanged and by nested UpdateDialogData calls.
      updatingDialogData = true;
      UpdateDialogDataResult result;
      if (updateDialogData)
      {
        props.Width = edtWidth.Value;
        props.Height = edtHeight.Value;
        props.ParapetHeight = edtParapetHeight.Value;
        props.ConstructionFile = catalogFileSelector.File;
        constructionControl.UpdateSketch(true);
        result = UpdateDialogDataResult.DataWritten;
      }
      else
      {
        edtWidth.Value = props.Width;
        edtHeight.Value = props.Height;
        edtParapetHeight.Value = props.ParapetHeight;
        // With opening properties present, InitWidthParam and InitHeightParam overwrite the width
        // and height just read, deriving them from the element editors minus the rabbets.
        BaseOpeningProperties openingProps = GetCorrespondingOpeningProps();
        if (openingProps != null)
        {
          InitWidthParam(openingProps);
          InitHeightParam(openingProps);
        }
        catalogFileSelector.File = props.ConstructionFile;
        constructionControl.InitializeContent(props);
        result = UpdateDialogDataResult.DataRead;
      }
      updatingDialogData = false;
      return result;
    }

    /// <summary>
    /// Unregisters the event handler from the opening's properties page.
    /// </summary>
    /// <param name="sender">See base method.</param>
    /// <param name="e">See base method.</param>
    protected override void OnFinishedDialogPage(object sender, CyFinishDialogEventArgs e)
    {
      base.OnFinishedDialogPage(sender, e);
      // Removing a new delegate works because delegates compare equal by target and method, so
      // this matches the one added in OnInitDialogPage.
      OpeningPropertiesPage page = GetOpeningPage() as OpeningPropertiesPage;
      if (page != null)
        page.OpeningPropertiesChanged -= new EventHandler(OnWidthHeightChanged);
    }

    /// <summary>
    /// Finds the loader registered for the chosen file's extension in the openings IO category and
    /// loads the construction. If the category, loader, construction or window properties is
    /// missing, it returns without changes. With UseObjectSize the loaded size is taken over, and
    /// so is its parapet height when the construction uses one. Otherwise the current width and
    /// height are forced onto the loaded construction.
    /// </summary>
    void OnFileChanged(object sender, FileChangedEventArgs e)
    {
      if (updatingDialogData)
        return;
      IFileTypeCategory category = IOManager.IOCategories[CyAEC.AECCategoryType.Openings];
      if (category != null)
      {
        IConstructionLoader loader = category.IORegister.FindLoaderByExtension(e.FileName) as IConstructionLoader;
        if (loader != null)
        {
          Construction construction = loader.Load(e.FileName);
          if (construction != null)
          {
            WindowConstructionProperties windowControlProps = Data as WindowConstructionProperties;
            if (windowControlProps != null)
            {
              windowControlProps.ConstructionFile = e.FileName;
              if (e.UseObjectSize)
              {
                windowControlProps.Width = construction.Width;
                windowControlProps.Height = construction.Height;
                if (construction.UseParapetHeight)
                  windowControlProps.ParapetHeight = construction.ParapetHeight;
              }
              else
              {
                construction.Width = windowControlProps.Width;
                construction.Height = windowControlProps.Height;
              }
              // Values are copied into the existing Construction instead of replacing it, so
              // anything already holding that object sees the loaded data; the DialogDataChanged
              // event then announces the change.
              windowControlProps.Construction.CopyValuesFrom(construction);
              ((CyDialogData)windowControlProps).InvokeEvent(DialogDataEventType.DialogDataChanged, null, null);
            }
          }
        }
      }
    }

    /// <summary>
    /// Maps a construction change to one page notification, checked in this order: a rebuild or a
    /// material count change counts as a page change, then a material change, then a texture
    /// transform, and anything else counts as non-visual.
    /// </summary>
    void OnConstructionChanged(object sender, ConstructionChangedEventArgs e)
    {
      if (e.RebuildConstruction)
        OnDialogPageChanged(this, e);
      else if (e.MaterialCountChanged)
        OnDialogPageChanged(this, e);
      else if (e.MaterialChanged)
        OnMaterialChanged(this, e);
      else if (e.TextureTransformed)
        OnTextureTransformed(this, e);
      else
        OnNonVisualParamChanged(this, e);
    }

    #region member functions

    /// <summary>
    /// Each editor's ValueChanging marks the page as changing. The four size editors' ValueChanged
    /// goes to the width/height sync. A parapet height change counts as non-visual, since it alters
    /// no size shown on this page.
    /// </summary>
    void InitEditorControls()
    {
      InitializeComponent();

      this.initiallyFocusedControl = this.edtWidth;
      this.catalogFileSelector.FileTypeCategory = IOManager.IOCategories[CyAEC.AECCategoryType.Openings];

      this.edtWidth.ValueChanged += new EventHandler(OnWidthHeightChanged);
      this.edtHeight.ValueChanged += new EventHandler(OnWidthHeightChanged);
      this.edtParapetHeight.ValueChanged += new EventHandler(OnNonVisualParamChanged);
      this.numElementWidth.ValueChanged += new EventHandler(OnWidthHeightChanged);
      this.numElementHeight.ValueChanged += new EventHandler(OnWidthHeightChanged);

      this.edtWidth.ValueChanging += new EventHandler(OnDialogPageChanging);
      this.edtHeight.ValueChanging += new EventHandler(OnDialogPageChanging);
      this.edtParapetHeight.ValueChanging += new EventHandler(OnDialogPageChanging);
      this.numElementWidth.ValueChanging += new EventHandler(OnDialogPageChanging);
      this.numElementHeight.ValueChanging += new EventHandler(OnDialogPageChanging);
    }

    void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WindowConstructionPropertiesPage));

      this.grpDimensions = new Infragistics.Win.Misc.UltraGroupBox();
      this.edtParapetHeight = new CyGUI.Controls.NumericEditor();
      this.edtHeight = new CyGUI.Controls.NumericEditor();
      this.edtWidth = new CyGUI.Controls.NumericEditor();
      this.lblParapetHeight = new System.Windows.Forms.Label();
      this.lblHeight = new System.Windows.Forms.Label();
      this.lblWidth = new System.Windows.Forms.Label();
      this.grpElement = new Infragistics.Win.Misc.UltraGroupBox();
      this.numElementHeight = new CyGUI.Controls.NumericEditor();
      this.numElementWidth = new CyGUI.Controls.NumericEditor();
      this.lblElementHeight = new System.Windows.Forms.Label();
      this.lblElementWidth = new System.Windows.Forms.Label();
      this.catalogFileSelector = new CatalogFileSelector();
      this.grpDetails = new System.Windows.Forms.GroupBox();
      this.constructionControl = new ConstructionControl();

      ((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).BeginInit();
      this.grpDimensions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edtParapetHeight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpElement)).BeginInit();
      this.grpElement.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numElementHeight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numElementWidth)).BeginInit();
      this.grpDetails.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)this).BeginInit();
      this.SuspendLayout();

      // 
      // grpDimensions
      // 
      this.grpDimensions.Controls.Add(this.edtParapetHeight);
      this.grpDimensions.Controls.Add(this.edtHeight);
      this.grpDimensions.Controls.Add(this.edtWidth);
      this.grpDimensions.Controls.Add(this.lblParapetHeight);
      this.grpDimensions.Controls.Add(this.lblHeight);
      this.grpDimensions.Controls.Add(this.lblWidth);
      resources.ApplyResources(this.grpDimensions, "grpDimensions");
      this.grpDimensions.Name = "grpDimensions";

      // 
      // edtParapetHeight
      // 
      this.edtParapetHeight.BackColor = System.Drawing.Color.Transparent;
      this.edtParapetHeight.LabelWidth = 24;
      resources.ApplyResources(this.edtParapetHeight, "edtParapetHeight");
      this.edtParapetHeight.Name = "edtParapetHeight";
      this.edtParapetHeight.Value = 1d;
      this.edtParapetHeight.ValueType = CyGUI.Controls.NumericValueType.Length;

      // 
      // edtHeight
      // 
      this.edtHeight.BackColor = System.Drawing.Color.Transparent;
      this.edtHeight.LabelWidth = 24;
      resources.ApplyResources(this.edtHeight, "edtHeight");
      this.edtHeight.Name = "edtHeight";
      this.edtHeight.Value = 1d;
      this.edtHeight.ValueType = CyGUI.Controls.NumericValueType.Length;

      // 
      // edtWidth
      // 
      this.edtWidth.BackColor = System.Drawing.Color.Transparent;
      this.edtWidth.LabelWidth = 24;
      resources.ApplyResources(this.edtWidth, "edtWidth");
      this.edtWidth.Name = "edtWidth";
      this.edtWidth.Value = 1d;
      this.edtWidth.ValueType = CyGUI.Controls.NumericValueType.Length;

      // 
      // lblParapetHeight
      // 
      resources.ApplyResources(this.lblParapetHeight, "lblParapetHeight");
      this.lblParapetHeight.Name = "lblParapetHeight";

      // 
      // lblHeight
      // 
      resources.ApplyResources(this.lblHeight, "lblHeight");
      this.lblHeight.Name = "lblHeight";

      //
      // lblWidth
      //
      resources.ApplyResources(this.lblWidth, "lblWidth");
      this.lblWidth.Name = "lblWidth";

      // 
      // grpElement
      // 
      this.grpElement.Controls.Add(this.numElementHeight);
      this.grpElement.Controls.Add(this.numElementWidth);
      this.grpElement.Controls.Add(this.lblElementHeight);
      this.grpElement.Controls.Add(this.lblElementWidth);
      this.grpElement.Controls.Add(this.catalogFileSelector);
      resources.ApplyResources(this.grpElement, "grpElement");
      this.grpElement.Name = "grpElement";

      // 
      // numElementHeight
      // 
      this.numElementHeight.BackColor = System.Drawing.Color.Transparent;
      this.numElementHeight.LabelWidth = 24;
      resources.ApplyResources(this.numElementHeight, "numElementHeight");
      this.numElementHeight.MinValue = 0.01;
      this.numElementHeight.Name = "numElementHeight";
      this.numElementHeight.Value = 1d;
      this.numElementHeight.ValueType = CyGUI.Controls.NumericValueType.Length;

      // 
      // numElementWidth
      // 
      this.numElementWidth.BackColor = System.Drawing.Color.Transparent;
      this.numElementWidth.LabelWidth = 24;
      resources.ApplyResources(this.numElementWidth, "numElementWidth");
      this.numElementWidth.MinValue = 0.01;
      this.numElementWidth.Name = "numElementWidth";
      this.numElementWidth.Value = 1d;
      this.numElementWidth.ValueType = CyGUI.Controls.NumericValueType.Length;

      // 
      // lblElementHeight
      // 
      resources.ApplyResources(this.lblElementHeight, "lblElementHeight");
      this.lblElementHeight.Name = "lblElementHeight";

      //
      // lblElementWidth
      //
      resources.ApplyResources(this.lblElementWidth, "lblElementWidth");
      this.lblElementWidth.Name = "lblElementWidth";

      // 
      // catalogFileSelector
      // 
      this.catalogFileSelector.Category = CyGUI.Controls.CatalogCategoryType.Opening;
      resources.ApplyResources(this.catalogFileSelector, "catalogFileSelector");
      this.catalogFileSelector.Name = "catalogFileSelector";
      this.catalogFileSelector.SplitButton = false;
      this.catalogFileSelector.FileChanged += new FileChangedEventHandler(OnFileChanged);

      // 
      // grpDetails
      // 
      this.grpDetails.Controls.Add(this.constructionControl);
      resources.ApplyResources(this.grpDetails, "grpDetails");
      this.grpDetails.Name = "grpDetails";
      this.grpDetails.TabStop = false;

      // 
      // constructionControl
      // 
      resources.ApplyResources(this.constructionControl, "constructionControl");
      this.constructionControl.Name = "constructionControl";
      this.constructionControl.ConstructionChanged += new ConstructionChangedEventHandler(OnConstructionChanged);

      // 
      // WindowConstructionPropertiesPage
      // 
      this.Controls.Add(this.grpDetails);
      this.Controls.Add(this.grpElement);
      this.Controls.Add(this.grpDimensions);
      this.Name = "WindowConstructionPropertiesPage";
      resources.ApplyResources(this, "$this");

      ((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).EndInit();
      this.grpDimensions.ResumeLayout(false);
      this.grpDimensions.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edtParapetHeight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpElement)).EndInit();
      this.grpElement.ResumeLayout(false);
      this.grpElement.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numElementHeight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numElementWidth)).EndInit();
      this.grpDetails.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)this).EndInit();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Returns the first page in the container, other than this one, whose data object is
    /// BaseOpeningProperties, or null when none exists.
    /// </summary>
    CyDialogPage GetOpeningPage()
    {
      foreach (CyPageNode pageNode in PageNode.DialogPageContainer.PageNodes)
      {
        if ((pageNode.DialogPage != this) && (pageNode.DataObject is BaseOpeningProperties))
          return pageNode.DialogPage;
      }
      return null;
    }

    /// <summary>
    /// Returns the first BaseOpeningProperties among this page's dialog data objects, or null;
    /// callers skip the rabbet sync on null.
    /// </summary>
    BaseOpeningProperties GetCorrespondingOpeningProps()
    {
      BaseOpeningProperties props = null;
      foreach (object obj in base.Data.DialogDataObjects)
      {
        props = obj as BaseOpeningProperties;
        if (props != null)
          break;
      }
      return props;
    }

    /// <summary>
    /// Example: element width 1.20 with left and right rabbets of 0.05 gives an opening width of
    /// 1.10; with RabbetType None the rabbets are ignored. The flag is restored to its saved value
    /// rather than cleared, so a call from inside UpdateDialogData leaves it set.
    /// </summary>
    void InitWidthParam(BaseOpeningProperties props)
    {
      bool savedFlag = updatingDialogData;
      updatingDialogData = true;
      if (props.RabbetType != RabbetType.None)
        edtWidth.Value = numElementWidth.Value - props.RabbetLeft - props.RabbetRight;
      else
        edtWidth.Value = numElementWidth.Value;
      updatingDialogData = savedFlag;
    }

    /// <summary>
    /// Same rule as InitWidthParam, using the top and bottom rabbets: element height 2.10 with
    /// rabbets 0.05 and 0.05 gives 2.00.
    /// </summary>
    void InitHeightParam(BaseOpeningProperties props)
    {
      bool savedFlag = updatingDialogData;
      updatingDialogData = true;
      if (props.RabbetType != RabbetType.None)
        edtHeight.Value = numElementHeight.Value - props.RabbetTop - props.RabbetBottom;
      else
        edtHeight.Value = numElementHeight.Value;
      updatingDialogData = savedFlag;
    }

    #endregion member functions

    /// <summary>
    /// Keeps the opening size and the element size in step.
    /// </summary>
    /// <param name="sender">The control or page whose value changed.</param>
    /// <param name="e">The event arguments.</param>
    public void OnWidthHeightChanged(object sender, EventArgs e)
    {
      // Opening edits add the rabbets to get the element size, and element edits subtract them.
      // Any other sender, such as the opening page, recomputes both opening editors. Without
      // opening properties no sync happens, but the change is still reported.
      BaseOpeningProperties openingProps = GetCorrespondingOpeningProps();
      if (openingProps != null)
      {
        if (sender == edtWidth)
        {
          bool savedFlag = updatingDialogData;
          updatingDialogData = true;
          // Example: opening width 1.10 plus rabbets 0.05 and 0.05 sets the element width to 1.20.
          if (openingProps.RabbetType != RabbetType.None)
            numElementWidth.Value = edtWidth.Value + openingProps.RabbetLeft + openingProps.RabbetRight;
          else
            numElementWidth.Value = edtWidth.Value;
          updatingDialogData = savedFlag;
        }
        else if (sender == edtHeight)
        {
          bool savedFlag = updatingDialogData;
          updatingDialogData = true;
          if (openingProps.RabbetType != RabbetType.None)
            numElementHeight.Value = edtHeight.Value + openingProps.RabbetTop + openingProps.RabbetBottom;
          else
            numElementHeight.Value = edtHeight.Value;
          updatingDialogData = savedFlag;
        }
        else if (sender == numElementWidth)
          InitWidthParam(openingProps);
        else if (sender == numElementHeight)
          InitHeightParam(openingProps);
        else
        {
          InitWidthParam(openingProps);
          InitHeightParam(openingProps);
        }
      }
      // Reported for every sender and branch, including when no opening properties were found.
      base.OnVisualMediumSubParamChanged(this, e);
    }
  }
}
