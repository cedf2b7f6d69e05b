namespace Brivelin.PlugIns.StartWizard {
  using System;
  using System.Collections.Generic;
  using Brivelin.CyAEC.Elements.Roof;
  using Brivelin.CyGUI.Base;

  /// <summary>
  /// The wizard's page about the roof of the new building.
  /// </summary>
  [Serializable]
  public class NewRoofData : CyDialogData {
    public NewRoofData() {
      RoofType = RoofWizardType.Gable;
      Pitch = 35;
      Overhang = 0.5;
      Height = 2.75;
      RafterDistance = 0.8;
      HallPurlinDistance = 1;
      SectionPropertiesList = new List<SectionProperties>();
    }

    public override string DialogTitle {
      get { return ResourceHelper.GetString("strNewRoof"); }
    }

    public RoofWizardType RoofType { get; set; }

    /// <summary>Pitch of the eaves in degrees</summary>
    public double Pitch { get; set; }

    public double Overhang { get; set; }

    /// <summary>Index of the story the roof sits on</summary>
    public int StoryIndex { get; set; }

    /// <summary>Height of the roof's footprint above the level of its story</summary>
    public double Height { get; set; }

    /// <summary>Height the top story reaches at least</summary>
    public double RidgeHeight { get; set; }

    /// <summary>Height the inferior purlins are raised by</summary>
    public double RoofOffset { get; set; }

    public double RafterDistance { get; set; }

    /// <summary>Whether the roof is a flat covering on an attic parapet</summary>
    public bool AttikaRoof { get; set; }

    public bool IsHallConstruction { get; set; }

    public double HallPitch { get; set; }

    public double HallPurlinDistance { get; set; }

    /// <summary>One entry per edge of the footprint</summary>
    [System.ComponentModel.Browsable(false)]
    public List<SectionProperties> SectionPropertiesList { get; set; }

    /// <summary>
    /// Fills the section list for a footprint of the given edge count as the roof type asks:
    /// a hip roof has eaves on every edge, a gable roof on every second edge starting with the
    /// first, a shed roof only on the first edge; the other edges are gables.
    /// </summary>
    public void CreateSections(int edgeCount) {
      SectionPropertiesList = new List<SectionProperties>();
      for (int i = 0; i < edgeCount; i++) {
        bool eaves = RoofType == RoofWizardType.Hip || (RoofType == RoofWizardType.Gable && i % 2 == 0) || (RoofType == RoofWizardType.Shed && i == 0);
        SectionProperties section = new SectionProperties();
        section.SectionType = IsHallConstruction && RoofType == RoofWizardType.Shed ? RoofSectionType.PultHalle : eaves ? RoofSectionType.Standard : RoofSectionType.Gable;
        section.CreaseInfoList.Add(new CreaseInfo(0, eaves ? Pitch : 90, Overhang));
        SectionPropertiesList.Add(section);
      }
    }

    public override void CopyValuesTo(CyDialogData destination) {
      NewRoofData target = destination as NewRoofData;
      if (target != null) {
        target.RoofType = RoofType;
        target.Pitch = Pitch;
        target.Overhang = Overhang;
        target.StoryIndex = StoryIndex;
        target.Height = Height;
        target.RidgeHeight = RidgeHeight;
        target.RoofOffset = RoofOffset;
        target.RafterDistance = RafterDistance;
        target.AttikaRoof = AttikaRoof;
        target.IsHallConstruction = IsHallConstruction;
        target.HallPitch = HallPitch;
        target.HallPurlinDistance = HallPurlinDistance;
        target.SectionPropertiesList = new List<SectionProperties>(SectionPropertiesList);
      }
    }

    public override object Clone() {
      NewRoofData clone = new NewRoofData();
      CopyValuesTo(clone);
      return clone;
    }

    /// <summary>
    /// The section made on one edge of the footprint.
    /// </summary>
    [Serializable]
    public class SectionProperties {
      public SectionProperties() {
        CreaseInfoList = new List<CreaseInfo>();
      }

      public RoofSectionType SectionType { get; set; }

      /// <summary>The creases of the section, the lowest first</summary>
      public List<CreaseInfo> CreaseInfoList { get; set; }
    }

    /// <summary>
    /// Height, pitch and overhang of one crease.
    /// </summary>
    [Serializable]
    public class CreaseInfo {
      public CreaseInfo(double height, double pitch, double overhang) {
        Height = height;
        Pitch = pitch;
        Overhang = overhang;
      }

      public double Height { get; set; }

      public double Pitch { get; set; }

      public double Overhang { get; set; }
    }
  }
}
