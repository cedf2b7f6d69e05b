/*
 * An interactive tool that inserts a circular hole from a centre point and a rim point, into a
 * wall for OPENING or a ceiling for SKYLIGHT. The target is whatever CurrentInsertionObject held
 * when the centre was picked. CurrentInsertionObject is set from outside through IHoleTool, and
 * TransferPoint copies it into insertionObject at the first point. After each inserted hole, or
 * each rejected input, the points are cleared and the tool carries on instead of finishing, so
 * several holes can be placed in a row.
 */
namespace Brivelin.PlugIns.ConstructionalParts.Openings {
  using Brivelin.CyAEC.Elements;
  using Brivelin.CyAEC.Elements.Openings;
  using Brivelin.CyCore;
  using Brivelin.CyCore.Cursors;
  using Brivelin.CyCore.Tools;
  using Brivelin.CyCore.Collections;
  using Brivelin.CyMath;
  using Brivelin.CyMath.Geo2D;
  using Brivelin.CyMath.Geo3D;
  using Brivelin.CyUtil;


  public class HoleToolCircle : ToolCircle, IHoleTool {
    private HoleType holeType;
    /// <summary>
    /// The base property sets registered for BaseHole with this hole type; they are passed to
    /// CreateAndInsertHole.
    /// </summary>
    private BasePropertiesCollList basePropertiesList;

    // This parameter will be update further down, when the BCEs are inserted.
    private BConstructionalElement insertionObject;
    /// <summary>
    /// Updated from outside and may change between clicks; insertionObject is the copy taken at the
    /// centre point.
    /// </summary>
    private BConstructionalElement currentInsertionObject;

    public HoleToolCircle(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode, HoleType holeType)
              : base(doc, foil, undoText, cursor, exclusiveMode, 2, CircleType.CENTER_POINT_RADIUS_POINT, false) {
      restrictToWorkingPlane = false;     // prevents worldRefPoint from placing on WP...
      this.holeType = holeType;

      // Makes walls or ceilings visible in the active view so the user can pick a target; other
      // hole types change nothing.
      switch (holeType) {
        case HoleType.OPENING:
          EnsureVisibiliy(Application.ActiveView, typeof(BaseWall));
          break;

        case HoleType.SKYLIGHT:
          EnsureVisibiliy(Application.ActiveView, typeof(BaseCeiling));
          break;
      }
      ToolConstraintStack.Push(new HoleToolConstraint(holeType));

      basePropertiesList = Application.BaseProps.FindBasePropertiesList(typeof(BaseHole), (int) holeType);
      // If nothing is registered, an error is logged and one default property set is added, so the
      // list is never empty after construction.
      if (basePropertiesList.Count == 0) {
        Logging.Log(this, "HoleToolCircle", "No base properties registered!", LoggingType.ERROR);
        basePropertiesList.Add(new BaseHoleProperties(HoleType.SKYLIGHT));
      }

      insertionObject = null;
      currentInsertionObject = null;

      if (cursor == null) {
        CreateDefaultCursor();
      }
    }

    public override BasePropertiesCollList Properties {
      get {
        return basePropertiesList;
      }
    }

    /// <summary>
    /// With no points yet and no current insertion object, the click is refused with a message and
    /// the point is not passed on. The base returns FINISHED_CONTINUE once the second point
    /// completes the circle.
    /// </summary>
    protected override Result TransferPoint(Vector3 point) {
      // Valid currentInsertionObject?
      if (Count == 0 && currentInsertionObject == null) {
        System.Windows.Forms.MessageBox.Show(Application.MDIWindow, ResourceHelper.GetString("msgHoleWithoutInsertionObject"), ResourceHelper.GetString("strHoleHowCircle"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        return Result.CONTINUE;
      }
      // The insertion object is taken at the first point (the centre), so a rim point beside the
      // element keeps it.
      if (Count == 0) {
        insertionObject = currentInsertionObject;
      }

      Result result = base.TransferPoint(point);

      // Create the parts, when second point is transfered
      if (result == Result.FINISHED_CONTINUE) {
        // Valid insertionObject?
        if (insertionObject == null) {
          // Both points are dropped and input restarts from the centre.
          System.Windows.Forms.MessageBox.Show(Application.MDIWindow, ResourceHelper.GetString("msgHoleWithoutInsertionObject"), ResourceHelper.GetString("strHoleHowCircle"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

          Points.Clear();
          Count = 0;
          return Result.CONTINUE;
        }

        BaseCeiling ceiling = null;
        BaseWall wall = null;

        // If the insertion object is not of the type this hole needs, both targets stay null, so
        // no hole is inserted and the points are simply cleared.
        switch (holeType) {
          case HoleType.SKYLIGHT: {
              ceiling = insertionObject as BaseCeiling;
              break;
            }
          case HoleType.OPENING: {
              wall = insertionObject as BaseWall;
              break;
            }
        }

        // The radius is the distance from centre to rim, e.g. (0,0,0) to (0.3,0.4,0) gives 0.5.
        double radius = Points[0].GetDistanceTo(Points[1]);

        // reference normal
        Vector3 normal = HoleToolUtil.RefNormal(holeType, insertionObject, null);

        // check aktuell al obs funktioniert -> wand, decke, rand kreis,etc.
        Circle3 circle = new Circle3(Points[0], radius, normal);
        // If the circle fails validation, a warning is shown, the points are dropped and the tool
        // restarts.
        if (!circle.UserValidation(Circle3.UserValidationFlags.WARN, true)) {
          Points.Clear();
          Count = 0;
          return Result.CONTINUE;
        }

        // Get the editing plane
        Plane editingPlane = null;
        // The editing plane is taken only from a 2D view; otherwise null is passed.
        ViewMan2D viewMan = currentViewMap.ViewMan as ViewMan2D;
        if (viewMan != null) {
          editingPlane = viewMan.ViewPlane;
        }

        // Create element contour
        BaseOpeningElementContour elementContour = new BaseOpeningElementContour();
        // The contour origin is offset by the radius in both axes, while the centre Points[0] is
        // passed separately as the insertion point.
        elementContour.Origin.x = -radius;
        elementContour.Origin.y = -radius;
        elementContour.AddCircle(radius);

        // Create dependent elements & insert hole
        switch (holeType) {
          case HoleType.SKYLIGHT: {
              if (ceiling != null) {
                HoleToolUtil.CreateAndInsertHole(document, foil, undoText, ceiling, elementContour, Points[0], basePropertiesList, holeType, editingPlane);
              }
              break;
            }
          case HoleType.OPENING: {
              if (wall != null) {
                HoleToolUtil.CreateAndInsertHole(document, foil, undoText, wall, elementContour, Points[0], basePropertiesList, holeType, editingPlane);
              }
              break;
            }
          // For other hole types the base result is passed up unchanged, unlike the CONTINUE
          // returned after an insertion.
          default: {
              Points.Clear();
              Count = 0;
              return result;
            }
        }

        // Start again from zero...
        Points.Clear();
        // Resetting Count with Points makes the next click a new centre.
        Count = 0;
        return Result.CONTINUE;     // don't finish the tool...
      }

      // Any result other than FINISHED_CONTINUE, including the accepted first point, is returned
      // as CONTINUE.
      return Result.CONTINUE;
    }


    //--------------------------------------------------
    // IHoleTool members
    //--------------------------------------------------

    public BConstructionalElement CurrentInsertionObject {
      // Read by TransferPoint at the first point of each circle.
      get {
        return currentInsertionObject;
      }
      set {
        currentInsertionObject = value;
      }
    }

  }
}
