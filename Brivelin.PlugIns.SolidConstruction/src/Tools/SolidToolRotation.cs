/*
 * Builds a solid of revolution from a received profile polygon and an axis drawn with two points.
 * OnDataReceived stores the profile and its reference plane. Each successful TransferPoint then
 * calls CreateRotation. CreateRotation flattens the profile into the plane, aligns it to the axis,
 * writes the 2D profile into the rotation template and inserts a new element. The template sits in
 * the application's shared Rotation properties list, so edits to it persist between uses.
 */
#region Using

using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid.Csg;
using Application = Brivelin.CyCore.Application;

#endregion

namespace Brivelin.PlugIns.SolidConstruction.Tools
{
  public class SolidToolRotation : ToolTwoPoints
  {
    #region Fields (3)

    /// <summary>
    /// Shared application list for PrimitiveType.Rotation; the constructor adds a default entry
    /// when it is empty.
    /// </summary>
    private readonly BasePropertiesCollList _props;
    /// <summary>
    /// Plane in which profile and axis are expressed. It comes from the profile's Tag or, failing
    /// that, from the profile's own plane.
    /// </summary>
    private Plane _relativeToPlane;
    /// <summary>
    /// Received profile polygon; CreateRotation may reverse it in place.
    /// </summary>
    private Poly3 _reverted;

    #endregion Fields (3)

    #region Constructors (1)

    public SolidToolRotation(Document doc, BFoil foil)
      : base(
        doc,
        foil,
        SolidConstruction.GetGeneralPrimitiveName(PrimitiveType.Rotation),
        null,
        ExclusiveMode.None)
    {
      this.restrictToWorkingPlane = false;
      this._props = Application.BaseProps.FindBasePropertiesList(
        typeof (BaseSolidConstruction),
        (int) PrimitiveType.Rotation);
      if (this._props.Count == 0)
      {
        this._props.Add(
          new SolidConstructionProperties(PrimitiveType.Rotation));
      }
      // The axis is previewed as a line, reusing an existing standard cursor when there is one.
      CursorStandard cs = this.cursor as CursorStandard;
      if (cs == null)
      {
        this.cursor =
          new CursorStandard(this, CursorStandard.CursorType.Line);
      }
      else
      {
        cs.TypeOfCursor = CursorStandard.CursorType.Line;
      }
    }

    #endregion Constructors (1)

    #region Properties (2)

    public Plane ReferencePlane
    {
      get { return this._relativeToPlane; }
    }

    public override BasePropertiesCollList Properties
    {
      get { return this._props; }
    }

    #endregion Properties (2)

    #region Methods (5)

    /// <summary>
    /// Builds the solid on every successful point; nothing is built until OnDataReceived has set
    /// _reverted.
    /// </summary>
    protected override Tool.Result TransferPoint(Vector3 point)
    {
      if (base.TransferPoint(point) == Tool.Result.Success)
      {
        this.CreateRotation();
        return Tool.Result.Success;
      }
      return Tool.Result.Error;
    }

    public override void OnDataReceived(Tool.Result result)
    {
      // Any other received object leaves the stored profile and plane unchanged.
      if (this.resultingObject is Poly3)
      {
        this._reverted = this.resultingObject as Poly3;
        if (this._reverted != null)
        {
          this._relativeToPlane = this._reverted.Tag as Plane;
        }
      }
      base.OnDataReceived(result);
    }

    public override void SetStatusbarText()
    {
      Application.StatusbarText = String.Format(
        "{0}: {1}",
        this.undoText,
        ResourceHelper.GetString("strStatusTextRotation"));
    }

    private void CreateRotation()
    {
      if (this._reverted == null)
      {
        return;
      }
      // Reversing the stored polygon in place makes its normal match the reference plane, so later
      // calls find them equal and do not flip it again.
      if (this._relativeToPlane != null)
      {
        Plane polyPlane = this._reverted.GetPolygonPlane();
        if (!this._relativeToPlane.Normal.NearEqual(polyPlane.Normal))
        {
          this._reverted.Revert();
        }
      }
      else
      {
        this._relativeToPlane = this._reverted.GetPolygonPlane();
      }
      SolidConstructionProperties currSolidProps =
        this._props.GetTypedObject(
          typeof (SolidConstructionProperties))
        as SolidConstructionProperties;
      if (currSolidProps == null)
      {
        return;
      }
      CsgNodeRotation rotationNode =
        currSolidProps.SolidTree.Root as CsgNodeRotation;
      if (rotationNode == null)
      {
        return;
      }
      ViewMap2D viewMap = this.currentViewMap as ViewMap2D;
      if (viewMap == null)
      {
        return;
      }

      // Profile and axis are both mapped into the plane's local coordinates, after which z is
      // dropped by the XY projection.
      var refPlaneMat = this._relativeToPlane.CreateInverseMatrix();

      Poly3 p3 = new Poly3(this._reverted);
      p3.Transform(refPlaneMat);

      Line3 l3 = new Line3(
        this.startPoint,
        this.currentPoint);
      l3.Transform(refPlaneMat);
      // The axis start is moved to the origin and the profile rotated by the axis angle; the tests
      // below treat y = 0 as the axis.
      p3.Translate(-l3.p1.x, -l3.p1.y, 0);
      p3.Rotate(Vector3.zeroVector, Vector3.unitZ, l3.Angle);
      Poly2 p2 = new Poly2(p3, Util.AxisType.XY);
      p2.RemoveUnnecessaryPoints();

      var bbox = p2.GetBBox();

      // A profile reaching strictly to both sides of the axis needs confirmation, and Cancel
      // returns before the template or document is changed. For example, y from -1 to 2 asks,
      // while y from 0 to 2 does not.
      if (!Util.NearZero(bbox.max.y) && bbox.max.y > 0 &&
        !Util.NearZero(bbox.min.y) && bbox.min.y < 0)
      {
        if (MessageBox.Show(
          ResourceHelper.GetString("msgRotationWithPolyAxisIntersection"),
          this.undoText,
          MessageBoxButtons.OKCancel,
          MessageBoxIcon.Question) == DialogResult.Cancel)
        {
          return;
        }
      }

      // When the profile touches the axis, the edge lying on it is removed; for example, y from 0
      // to 2 takes this path. Otherwise the nonzero winding rule is set.
      if (Util.NearZero(bbox.max.y) || Util.NearZero(bbox.min.y))
      {
        RemoveSideAlongXAxis(p2);
      }
      else
      {
        p2.Winding = Util.WindingRule.Nonzero;
      }

      rotationNode.Poly.CopyValuesFrom(p2);

      // Reverses the alignment: rotate back by the axis angle, move to the axis start with z set
      // to bbox.max.y, then map from plane coordinates back out.
      Matrix4 trans = Matrix4.RotationZ(-l3.Angle);
      trans.PostTranslate(new Vector3(l3.p1.x, l3.p1.y, bbox.max.y));
      trans.PostConcat(refPlaneMat.Inverse());

      // The element is built from the shared list, whose rotation node now holds the new profile.
      BaseSolidConstruction rotationElement =
        new BaseSolidConstruction(this.document, this._props, false);
      rotationElement.Transform(
        trans,
        false);
      rotationElement.ConstructSolidGeometry();
      this.document.Insert(
        rotationElement,
        this.foil,
        this.undoText);
    }

    /// <summary>
    /// Finds the first edge with both ends on y = 0 and removes it. The remaining edges are rebuilt
    /// into polygons with the same winding, and the first result is kept. With no such edge, or
    /// when no polygon results, the polygon is left as it was.
    /// </summary>
    private static void RemoveSideAlongXAxis(Poly2 workingReverted)
    {
      Line2 line = null;
      Line2List list = workingReverted.GetEdges();
      foreach (Line2 sideLine in list)
      {
        if (Util.NearZero(sideLine.p1.y) &&
            Util.NearZero(sideLine.p2.y))
        {
          line = sideLine;
          break;
        }
      }
      if (line != null)
      {
        list.Remove(line);

        Poly2List polysAbove = list.CreatePolygons(
          false,
          workingReverted.Winding);

        if (polysAbove != null && polysAbove.Count > 0)
        {
          workingReverted.CopyValuesFrom(polysAbove[0]);
        }
      }
    }

    #endregion Methods
  }
}
