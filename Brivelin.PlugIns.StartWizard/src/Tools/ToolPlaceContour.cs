namespace Brivelin.PlugIns.StartWizard.Tools {
  using Brivelin.CyCore;
  using Brivelin.CyCore.Tools;
  using Brivelin.CyMath;
  using Brivelin.CyMath.Geo2D;
  using Cursor = Brivelin.CyCore.Cursors.Cursor;

  /// <summary>
  /// Places the contour of the new project's plan: the point taken is its first corner, from which
  /// the walls, stories and roof of the wizard's data are built.
  /// </summary>
  public class ToolPlaceContour : Tool {
    readonly NewPlanData newPlanData;
    readonly NewStoryData newStoryData;
    readonly NewRoofData newRoofData;
    readonly SpecialCladdingData specialCladdingData;

    public ToolPlaceContour(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, NewPlanData newPlanData, NewStoryData newStoryData, NewRoofData newRoofData, SpecialCladdingData specialCladdingData)
      : base(doc, foil, undoText, cursor, exclusiveMode) {
      this.newPlanData = newPlanData;
      this.newStoryData = newStoryData;
      this.newRoofData = newRoofData;
      this.specialCladdingData = specialCladdingData;
    }

    /// <summary>
    /// Builds the structure around the contour placed at the point.
    /// </summary>
    protected override Result TransferPoint(Vector3 point) {
      Poly2 footprint = newPlanData.GetFootprint(point);
      StartWizard.CreateShapeStructureWithWalls(point, footprint, newPlanData, newStoryData, newRoofData, specialCladdingData);
      return Result.Finished;
    }
  }
}
