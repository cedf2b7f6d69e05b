/*
 * A dialog page for a hole's size, parapet height and contour shape, keeping two pairs of size
 * editors in step: edtWidth/edtHeight show the clear size, and numElementWidth/numElementHeight
 * show the element size, which is larger by the opening's rabbets when its RabbetType is not NONE.
 * UpdateDialogData moves the element size, parapet height and contour choice between the controls
 * and the BaseHoleProperties data object, in whichever direction is asked. Programmatic editor
 * writes set updatingDialogData, saving and restoring it, so UpdateDialogData returns NONE while
 * they run. Between init and finish the page listens to the opening page's
 * OpeningPropertiesChanged, so rabbet edits there recompute the clear size.
 */
namespace Brivelin.PlugIns.ConstructionalParts.Openings {
  using Brivelin.CyAEC.Elements;
  using Brivelin.CyAEC.Elements.Openings;
  using Brivelin.CyCore;
  using Brivelin.CyGUI.Base;


  public partial class HolePropertiesPage : CyUserDialogPage {
    /// <summary>
    /// Changes to either size pair go to OnWidthHeightChanged, which recomputes the other pair.
    /// Parapet height counts as a non-visual change and the contour option as a visual one, and
    /// every numeric editor reports ValueChanging to the base page.
    /// </summary>
    public HolePropertiesPage() {
      InitializeComponent();
      edtHeight.ValueChanged += OnWidthHeightChanged;
      edtWidth.ValueChanged += OnWidthHeightChanged;
      edtParapetHeight.ValueChanged += OnNonVisualParamChanged;
      numElementWidth.ValueChanged += OnWidthHeightChanged;
      numElementHeight.ValueChanged += OnWidthHeightChanged;
      edtWidth.ValueChanging += OnDialogPageChanging;
      edtHeight.ValueChanging += OnDialogPageChanging;
      edtParapetHeight.ValueChanging += OnDialogPageChanging;
      numElementWidth.ValueChanging += OnDialogPageChanging;
      numElementHeight.ValueChanging += OnDialogPageChanging;
      optContourType.ValueChanged += OnVisualParamChanged;
    }

    protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e) {
      // The opening page is found by scanning the sibling page nodes; when there is none, no
      // subscription is made and rabbet edits elsewhere are not followed.
      OpeningPropertiesPage openingPropertiesPage = FindOpeningPropertiesPage() as OpeningPropertiesPage;

      if (openingPropertiesPage != null) {
        openingPropertiesPage.OpeningPropertiesChanged += OnWidthHeightChanged;
      }

      base.OnInitDialogPage(sender, e);
    }

    /// <summary>
    /// When updateDialogData is true, control values are written into the data object; when false,
    /// the data object is loaded into the controls. Returns NONE while an update is already running
    /// and INVALID_DIALOG_DATA when Data is not BaseHoleProperties.
    /// </summary>
    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
      if (updatingDialogData) {
        return UpdateDialogDataResult.NONE;
      }

      BaseHoleProperties holeProps = Data as BaseHoleProperties;

      if (holeProps == null) {
        return UpdateDialogDataResult.INVALID_DIALOG_DATA;
      }

      updatingDialogData = true;

      UpdateDialogDataResult result;

      if (updateDialogData) {
        // Only the element size is stored; the clear size is always derived from it and the
        // rabbets.
        holeProps.Width = numElementWidth.Value;
        holeProps.Height = numElementHeight.Value;
        holeProps.ParapetHeight = edtParapetHeight.Value;
        // The cast relies on the option items being in the same order as the ContourType values.
        holeProps.ContourShape = (BaseHoleProperties.ContourType) optContourType.CheckedIndex;

        result = UpdateDialogDataResult.DIALOG_DATA_UPDATED;
      }
      else {
        numElementWidth.Value = holeProps.Width;
        numElementHeight.Value = holeProps.Height;
        edtParapetHeight.Value = holeProps.ParapetHeight;

        // The opening properties may be null, and then the clear size is set equal to the element
        // size.
        BaseOpeningProperties openingProperties = FindOpeningProperties();
        UpdateWidthEditor(openingProperties);
        UpdateHeightEditor(openingProperties);

        optContourType.CheckedIndex = (int) holeProps.ContourShape;

        result = UpdateDialogDataResult.DATA_OBJECT_UPDATED;
      }

      // Runs in both directions so the parapet editor's enabled state follows the current hole
      // type.
      UpdateVisualParameters(holeProps);
      updatingDialogData = false;
      return result;
    }

    protected override void OnFinishedDialogPage(object sender, CyFinishDialogEventArgs e) {
      base.OnFinishedDialogPage(sender, e);
      OpeningPropertiesPage openingPropertiesPage = FindOpeningPropertiesPage() as OpeningPropertiesPage;

      if (openingPropertiesPage != null) {
        openingPropertiesPage.OpeningPropertiesChanged -= OnWidthHeightChanged;
      }
    }

    /// <summary>
    /// The sender decides the direction. A clear-size editor sets the element size by adding
    /// rabbets, an element editor sets the clear size by subtracting them, and any other sender,
    /// such as the opening page, recomputes both clear sizes. Example: edtWidth 1.00 with
    /// RabbetLeft 0.05 and RabbetRight 0.05 gives numElementWidth 1.10.
    /// </summary>
    public void OnWidthHeightChanged(object sender, System.EventArgs e) {
      BaseOpeningProperties openingProps = FindOpeningProperties();

      if (openingProps != null) {
        if (sender == edtWidth) {
          // The flag is restored rather than cleared, because this may run while UpdateDialogData
          // already holds it.
          bool oldUpdatingDialogData = updatingDialogData;
          updatingDialogData = true;

          if (openingProps.RabbetType != RabbetType.NONE) {
            numElementWidth.Value = edtWidth.Value + openingProps.RabbetLeft + openingProps.RabbetRight;
          }
          else {
            numElementWidth.Value = edtWidth.Value;
          }

          updatingDialogData = oldUpdatingDialogData;
        }
        else if (sender == edtHeight) {
          bool oldUpdatingDialogData = updatingDialogData;
          updatingDialogData = true;

          if (openingProps.RabbetType != RabbetType.NONE) {
            numElementHeight.Value = edtHeight.Value + openingProps.RabbetTop + openingProps.RabbetBottom;
          }
          else {
            numElementHeight.Value = edtHeight.Value;
          }

          updatingDialogData = oldUpdatingDialogData;
        }
        else if (sender == numElementWidth) {
          UpdateWidthEditor(openingProps);
        }
        else if (sender == numElementHeight) {
          UpdateHeightEditor(openingProps);
        }
        else {
          UpdateWidthEditor(openingProps);
          UpdateHeightEditor(openingProps);
        }
      }

      // Reported for every sender, even when no opening properties were found.
      OnVisualMediumSubParamChanged(this, e);
    }


    //--------------------------------------------------
    // Update Dialog Control Data
    //--------------------------------------------------

    private void UpdateVisualParameters(BaseHoleProperties holeProps) {
      if (holeProps == null) {
        return;
      }

      // The parapet height is editable only for OPENING holes; for other types the editor is
      // disabled and its value stays as loaded.
      edtParapetHeight.Enabled = (holeProps.HoleType == HoleType.OPENING);
    }


    //--------------------------------------------------
    // Helper Methods
    //--------------------------------------------------

    private CyDialogPage FindOpeningPropertiesPage() {
      // Returns the first page other than this one whose data object is BaseOpeningProperties, or
      // null if there is none.
      foreach (CyPageNode pageNode in PageNode.DialogPageContainer.PageNodes) {
          if (pageNode.DialogPage != this && pageNode.DataObject is BaseOpeningProperties) {
            return pageNode.DialogPage;
          }
      }

      return null;
    }

    private BaseOpeningProperties FindOpeningProperties() {
      BaseOpeningProperties openingProperties = null;

        // Takes the first BaseOpeningProperties among the page's dialog data objects; returns null
        // if none matches.
        foreach (CyDialogData dialogData in Data.DialogDataObjects) {
          openingProperties = dialogData as BaseOpeningProperties;

          if (openingProperties != null) {
            break;
          }
      }

      return openingProperties;
    }

    /// <summary>
    /// Clear width = element width − RabbetLeft − RabbetRight, e.g. 1.10 − 0.05 − 0.05 = 1.00. With
    /// null properties or RabbetType NONE, the two widths are equal.
    /// </summary>
    private void UpdateWidthEditor(BaseOpeningProperties openingProps) {
      bool oldUpdatingDialogData = updatingDialogData;
      updatingDialogData = true;

      if (openingProps != null && openingProps.RabbetType != RabbetType.NONE) {
        edtWidth.Value = numElementWidth.Value - openingProps.RabbetLeft - openingProps.RabbetRight;
      }
      else {
        edtWidth.Value = numElementWidth.Value;
      }

      updatingDialogData = oldUpdatingDialogData;
    }

    /// <summary>
    /// Same as the width, using RabbetTop and RabbetBottom.
    /// </summary>
    private void UpdateHeightEditor(BaseOpeningProperties openingProps) {
      bool oldUpdatingDialogData = updatingDialogData;
      updatingDialogData = true;

      if (openingProps != null && openingProps.RabbetType != RabbetType.NONE) {
        edtHeight.Value = numElementHeight.Value - openingProps.RabbetTop - openingProps.RabbetBottom;
      }
      else {
        edtHeight.Value = numElementHeight.Value;
      }

      updatingDialogData = oldUpdatingDialogData;
    }
    
  }
}
