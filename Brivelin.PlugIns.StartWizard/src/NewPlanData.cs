namespace Brivelin.PlugIns.StartWizard {
  using System;
  using Brivelin.CyGUI.Base;
  using Brivelin.CyMath;
  using Brivelin.CyMath.Geo2D;
  using Brivelin.CyUtil;
  using Brivelin.CyUtil.Configuration;

  /// <summary>
  /// The wizard's page about the plan: size of the contour, wall depth and alignment.
  /// </summary>
  [Serializable]
  public class NewPlanData : CyDialogData, ICyDialogDefaultsProvider {
    public NewPlanData() {
      Width = 10;
      Length = 8;
      WallDepth = 0.365;
    }

    public override string DialogTitle {
      get { return ResourceHelper.GetString("strNewPlan"); }
    }

    /// <summary>Size of the contour along x</summary>
    public double Width { get; set; }

    /// <summary>Size of the contour along y</summary>
    public double Length { get; set; }

    /// <summary>Depth of the outer walls</summary>
    public double WallDepth { get; set; }

    /// <summary>Alignment of the north arrow in degrees</summary>
    public double Alignment { get; set; }

    /// <summary>Whether the values are kept as defaults for the next project</summary>
    public bool SaveSettings { get; set; }

    /// <summary>
    /// The contour of the plan with its first corner at the origin, counter-clockwise.
    /// </summary>
    public Poly2 GetFootprint(Vector3 origin) {
      Poly2 footprint = new Poly2();
      footprint.Points.Add(new Vector2(origin.x, origin.y));
      footprint.Points.Add(new Vector2(origin.x + Width, origin.y));
      footprint.Points.Add(new Vector2(origin.x + Width, origin.y + Length));
      footprint.Points.Add(new Vector2(origin.x, origin.y + Length));
      footprint.Closed = true;
      return footprint;
    }

    public override void CopyValuesTo(CyDialogData destination) {
      NewPlanData target = destination as NewPlanData;
      if (target != null) {
        target.Width = Width;
        target.Length = Length;
        target.WallDepth = WallDepth;
        target.Alignment = Alignment;
        target.SaveSettings = SaveSettings;
      }
    }

    public override object Clone() {
      NewPlanData clone = new NewPlanData();
      CopyValuesTo(clone);
      return clone;
    }

    public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs) {
      CyConfigCategory category = eventArgs.ConfigCategory;
      if (GlobalConfig.IsEmbeddedCategory(category, this))
        category = GlobalConfig.CreateSubCategory(category, this, eventArgs.PrefixIndex);
      if (category == null)
        return false;
      Width = category.GetValue("Width", Width);
      Length = category.GetValue("Length", Length);
      WallDepth = category.GetValue("WallDepth", WallDepth);
      Alignment = category.GetValue("Alignment", Alignment);
      return true;
    }

    public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs) {
      CyConfigCategory category = eventArgs.ConfigCategory;
      if (GlobalConfig.IsEmbeddedCategory(category, this))
        category = GlobalConfig.CreateSubCategory(category, this, eventArgs.PrefixIndex);
      if (category == null)
        return false;
      category.SetValue("Width", Width);
      category.SetValue("Length", Length);
      category.SetValue("WallDepth", WallDepth);
      category.SetValue("Alignment", Alignment);
      return true;
    }
  }
}
