/*
 * Shows a hole representation's top-view line and fill properties and its inner and outer edge
 * line properties in preview controls. It enables only the controls that apply to the parent
 * hole's type. Preview edits are reported as non-visual changes.
 */
namespace Brivelin.PlugIns.ConstructionalParts.Openings {
  using Brivelin.CyAEC.Elements;
  using Brivelin.CyAEC.Elements.Openings;
  using Brivelin.CyGUI.Base;
  using Brivelin.CyGUI.Drawing;


  public partial class HoleRepTopViewPage : CyUserDialogPage {
    public HoleRepTopViewPage() {
      InitializeComponent();
    }

    /// <summary>
    /// The previews get the representation's property objects once, here; UpdateDialogData copies
    /// no values between them.
    /// </summary>
    protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e) {
      HoleRepresentationProperties holeRep = Data as HoleRepresentationProperties;

      if (holeRep != null) {
        prvTopViewLineProps.LineProperties = holeRep.TopViewLineProps;
        prvTopViewFillProps.FillProperties = holeRep.TopViewFillProps;
        prvInnerEdgeLineProps.LineProperties = holeRep.InnerEdgeLineProps;
        prvOuterEdgeLineProps.LineProperties = holeRep.OuterEdgeLineProps;
      }

      base.OnInitDialogPage(sender, e);
    }

    /// <summary>
    /// In both directions this only refreshes the enabled states; the result reports which
    /// direction ran. The finally block clears the flag even if the refresh throws.
    /// </summary>
    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
      if (updatingDialogData) {
        return UpdateDialogDataResult.NONE;
      }

      HoleRepresentationProperties holeProps = Data as HoleRepresentationProperties;

      if (holeProps == null) {
        return UpdateDialogDataResult.INVALID_DIALOG_DATA;
      }

      updatingDialogData = true;
      UpdateDialogDataResult result;

      try {
        if (updateDialogData) {
          result = UpdateDialogDataResult.DIALOG_DATA_UPDATED;
        }
        else {
          result = UpdateDialogDataResult.DATA_OBJECT_UPDATED;
        }

        UpdateVisualParameters(holeProps);
      }
      finally {
        updatingDialogData = false;
      }

      return result;
    }
    
    
    //--------------------------------------------------
    // Update Dialog Control Data
    //--------------------------------------------------

    private void UpdateVisualParameters(HoleRepresentationProperties holeProps) {
      if (holeProps == null) {
        return;
      }

      // The hole type comes from the parent BaseHole; without one, the controls keep their
      // previous enabled state.
      BaseHole hole = holeProps.Parent as BaseHole;

      if (hole == null) {
        return;
      }

      // Everything is enabled first and the switch then disables by type; hole types other than
      // the two listed keep all controls enabled.
      lblTopViewLineProps.Enabled = true;
      prvTopViewLineProps.Enabled = true;
      lblTopViewFillProps.Enabled = true;
      prvTopViewFillProps.Enabled = true;
      lblInnerEdgeLineProps.Enabled = true;
      prvInnerEdgeLineProps.Enabled = true;
      lblOuterEdgeLineProps.Enabled = true;
      prvOuterEdgeLineProps.Enabled = true;

      switch (hole.HoleProps.HoleType) {
        case HoleType.OPENING:
          // No top view line is visible
          lblTopViewLineProps.Enabled = false;
          prvTopViewLineProps.Enabled = false;
          break;

        case HoleType.SKYLIGHT:
          // No edge lines are visible
          lblInnerEdgeLineProps.Enabled = false;
          prvInnerEdgeLineProps.Enabled = false;
          lblOuterEdgeLineProps.Enabled = false;
          prvOuterEdgeLineProps.Enabled = false;
          break;
      }
    }

    /// <summary>
    /// Every preview change counts as non-visual.
    /// </summary>
    private void OnPropertiesChanged(object sender, PropertiesPreviewEventArgs e) {
      OnNonVisualParamChanged(sender, e);
    }

  }
}
