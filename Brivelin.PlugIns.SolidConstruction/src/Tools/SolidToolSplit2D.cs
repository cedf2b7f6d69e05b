using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyCore;

namespace Brivelin.PlugIns.SolidConstruction.Tools
{
  /// <summary>
  /// Splits a construction solid by the vertical plane through two points drawn in a plan.
  /// </summary>
  public class SolidToolSplit2D :
    SolidToolSplit3D
  {
    public SolidToolSplit2D(
      Document doc,
      BFoil foil,
      BaseSolidConstruction subject)
      : base(doc, foil, subject, true)
    {
    }
  }
}
