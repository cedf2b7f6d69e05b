/*
 * Preview cursor for placing a solid. It builds a construction or subtraction element from a
 * properties list, centres its CSG tree, and shows its face outlines and visualization object.
 * SolidConstructionTool creates it and clones its element on each placement. Update rebuilds the
 * preview from the element's current solids.
 */
#region Using directives

using System.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;

#endregion

namespace Brivelin.PlugIns.SolidConstruction.Tools
{
  public class SolidCursor : CursorStandard, ISnapableCursor
  {
    private readonly BConstructionalElement _solidElement;

    /// <summary>
    /// Throws if the list is null or empty, or if its first entry is neither
    /// SolidConstructionProperties nor SolidSubtractionProperties; that first entry decides the
    /// element type.
    /// </summary>
    public SolidCursor(Tool tool, IList propsList)
      : base(tool, CursorType.Object)
    {
      if (propsList == null || propsList.Count == 0)
      {
        throw new BaseArgumentException("No props provided!", "propsList");
      }

      if (propsList[0] is SolidConstructionProperties)
      {
        BaseSolidConstruction solid =
          new BaseSolidConstruction(
            tool.Document,
            propsList,
            true);
        solid.SolidProps.SolidTree.Root.CenterTree();
        this._solidElement = solid;
      }
      else if (propsList[0] is SolidSubtractionProperties)
      {
        BaseSolidSubtraction solid =
          new BaseSolidSubtraction(
            tool.Document,
            propsList,
            true);
        solid.SolidProps.SolidTree.Root.CenterTree();
        this._solidElement = solid;
      }
      if (this._solidElement == null)
      {
        throw new BaseInvalidOperationException(
          "Wrong properties provided!");
      }

      // Geometry is built before toggle offsets are registered and before Update reads the solids.
      this._solidElement.ConstructSolidGeometry();

      this._solidElement.AddToggleOffsets(
        tool.ToggleOffsets,
        Modifications.All);
    }

    public BConstructionalElement SolidElement
    {
      get { return this._solidElement; }
    }

    public void Update()
    {
      // Old lines are cleared first so repeated calls do not pile up outlines.
      this.Lines3DClear();
      foreach (
        CySolid.Solid solid in this._solidElement.Solids)
      {
        this.Lines3DAddPolys(solid.FacesPolys());
      }
      this.Cursor3D = this._solidElement.GetVisualizationObject();
    }

    public IGeo3D GetCursorHull(
      Vector3 point,
      ViewMapGeo viewMap)
    {
      // Only 2D view managers are handled; any other view returns null.
      ViewMan2D viewMan = viewMap.ViewMan as ViewMan2D;
      if (viewMan == null)
      {
        return null;
      }

      this._solidElement.GetPoly2D(viewMan);

      return null;
    }
  }
}
