/*
 * Wizard data holding the owner, site and planner address objects, each created once and
 * afterwards only filled by copying.
 */
namespace Brivelin.PlugIns.StartWizard {
  using System;
  using System.ComponentModel;
  using Brivelin.CyAEC.Model;
  using Brivelin.CyGUI.Base;

  /// <summary>
  /// The wizard's page about the owner, the site and the planner of the project.
  /// </summary>
  [Serializable]
  public class ProjectOwnerDataDialog : CyDialogData {
    public ProjectOwnerDataDialog() {
      OwnerData = new ProjectOwnerAdressData();
      SideData = new ProjectSiteAdressData();
      PlannerData = new ProjectPlannerAdressData();
    }

    public override string DialogTitle {
      get { return ResourceHelper.GetString("strOwnerData"); }
    }

    /// <summary>
    /// Lets a property grid show the address's fields as an expandable entry.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public ProjectOwnerAdressData OwnerData { get; private set; }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public ProjectSiteAdressData SideData { get; private set; }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public ProjectPlannerAdressData PlannerData { get; private set; }

    /// <summary>
    /// Copies into the target's existing address objects, which exist from its constructor because
    /// the setters are private; other target types are ignored.
    /// </summary>
    public override void CopyValuesTo(CyDialogData destination) {
      ProjectOwnerDataDialog target = destination as ProjectOwnerDataDialog;
      if (target != null) {
        OwnerData.CopyValuesTo(target.OwnerData);
        SideData.CopyValuesTo(target.SideData);
        PlannerData.CopyValuesTo(target.PlannerData);
      }
    }

    /// <summary>
    /// Clone starts from fresh address objects and fills them from this instance.
    /// </summary>
    public override object Clone() {
      ProjectOwnerDataDialog clone = new ProjectOwnerDataDialog();
      CopyValuesTo(clone);
      return clone;
    }
  }
}
