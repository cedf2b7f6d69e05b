/*
 * Wizard data for the main window's settings of a new project, which can also be read from and
 * written to a configuration category as defaults. Both ReadDefaults and WriteDefaults first
 * switch to a sub-category when the given one is embedded, then use the same seven keys.
 * SaveSettings is not among those keys.
 */
namespace Brivelin.PlugIns.StartWizard {
  using System;
  using Brivelin.CyGUI.Base;
  using Brivelin.CyUtil;
  using Brivelin.CyUtil.Configuration;

  /// <summary>
  /// The wizard's page about the settings of the main window for the new project.
  /// </summary>
  [Serializable]
  public class SettingsPropertyDialog : CyDialogData, ICyDialogDefaultsProvider {
    /// <summary>
    /// UseImperial, Open3DView and SaveSettings start false, as bool properties do.
    /// </summary>
    public SettingsPropertyDialog() {
      GridSize = 1;
      ShowGrid = true;
      Scale = 100;
      ShowTerrain = true;
      RoomType = RoomType.Rectangle;
    }

    public override string DialogTitle {
      get { return ResourceHelper.GetString("strSettings"); }
    }

    public double GridSize { get; set; }

    public bool ShowGrid { get; set; }

    /// <summary>Whether lengths are shown in imperial units</summary>
    public bool UseImperial { get; set; }

    /// <summary>Scale of the plan view (1:Scale)</summary>
    public double Scale { get; set; }

    public bool ShowTerrain { get; set; }

    public bool Open3DView { get; set; }

    public RoomType RoomType { get; set; }

    /// <summary>Whether the values are kept as defaults for the next project</summary>
    public bool SaveSettings { get; set; }

    /// <summary>
    /// Copies all eight values; other target types are ignored.
    /// </summary>
    public override void CopyValuesTo(CyDialogData destination) {
      SettingsPropertyDialog target = destination as SettingsPropertyDialog;
      if (target != null) {
        target.GridSize = GridSize;
        target.ShowGrid = ShowGrid;
        target.UseImperial = UseImperial;
        target.Scale = Scale;
        target.ShowTerrain = ShowTerrain;
        target.Open3DView = Open3DView;
        target.RoomType = RoomType;
        target.SaveSettings = SaveSettings;
      }
    }

    public override object Clone() {
      SettingsPropertyDialog clone = new SettingsPropertyDialog();
      CopyValuesTo(clone);
      return clone;
    }

    /// <summary>
    /// Each read passes the current value as the fallback, so keys missing from the category keep
    /// the constructor defaults. Returns false and changes nothing if no category is found.
    /// </summary>
    public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs) {
      CyConfigCategory category = eventArgs.ConfigCategory;
      if (GlobalConfig.IsEmbeddedCategory(category, this))
        category = GlobalConfig.CreateSubCategory(category, this, eventArgs.PrefixIndex);
      if (category == null)
        return false;
      GridSize = category.GetValue("GridSize", GridSize);
      ShowGrid = category.GetValue("ShowGrid", ShowGrid);
      UseImperial = category.GetValue("UseImperial", UseImperial);
      Scale = category.GetValue("Scale", Scale);
      ShowTerrain = category.GetValue("ShowTerrain", ShowTerrain);
      Open3DView = category.GetValue("Open3DView", Open3DView);
      // RoomType is stored as an int; any stored number casts back, even one the enum does not
      // name.
      RoomType = (RoomType)category.GetValue("RoomType", (int)RoomType);
      return true;
    }

    /// <summary>
    /// Key names and the int form of RoomType must match ReadDefaults, or the stored values are not
    /// found on the next read.
    /// </summary>
    public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs) {
      CyConfigCategory category = eventArgs.ConfigCategory;
      if (GlobalConfig.IsEmbeddedCategory(category, this))
        category = GlobalConfig.CreateSubCategory(category, this, eventArgs.PrefixIndex);
      if (category == null)
        return false;
      category.SetValue("GridSize", GridSize);
      category.SetValue("ShowGrid", ShowGrid);
      category.SetValue("UseImperial", UseImperial);
      category.SetValue("Scale", Scale);
      category.SetValue("ShowTerrain", ShowTerrain);
      category.SetValue("Open3DView", Open3DView);
      category.SetValue("RoomType", (int)RoomType);
      return true;
    }
  }
}
