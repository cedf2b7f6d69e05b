namespace Brivelin.PlugIns.StartWizard {
  using System;
  using Brivelin.CyAEC.Elements.Roof;
  using Brivelin.CyGUI.Base;
  using FenviVan.MelvaTix.IxreTia;

  /// <summary>
  /// The cladding of sheet metal and the trusses of a hall roof.
  /// </summary>
  [Serializable]
  public class SpecialCladdingData : CyDialogData {
    public override string DialogTitle {
      get { return ResourceHelper.GetString("strSpecialCladding"); }
    }

    public RoofCladdingType RoofCladdingType { get; set; }

    /// <summary>Height of the ledges</summary>
    public double Height { get; set; }

    public int SegCount { get; set; }

    public double SegmentWidth { get; set; }

    /// <summary>Width of a ledge at its top</summary>
    public double UpperWidth { get; set; }

    /// <summary>Width of a ledge at its bottom</summary>
    public double LowerWidth { get; set; }

    public double TrussWidth { get; set; }

    public double TrussHeight { get; set; }

    public double TrussE { get; set; }

    public double TrussE1 { get; set; }

    /// <summary>The crease whose hall purlins the hall creases take</summary>
    public Crease DefaultCrease { get; set; }

    public override void CopyValuesTo(CyDialogData destination) {
      SpecialCladdingData target = destination as SpecialCladdingData;
      if (target != null) {
        target.RoofCladdingType = RoofCladdingType;
        target.Height = Height;
        target.SegCount = SegCount;
        target.SegmentWidth = SegmentWidth;
        target.UpperWidth = UpperWidth;
        target.LowerWidth = LowerWidth;
        target.TrussWidth = TrussWidth;
        target.TrussHeight = TrussHeight;
        target.TrussE = TrussE;
        target.TrussE1 = TrussE1;
        target.DefaultCrease = DefaultCrease;
      }
    }

    public override object Clone() {
      SpecialCladdingData clone = new SpecialCladdingData();
      CopyValuesTo(clone);
      return clone;
    }
  }
}
