/*
 * Holds an imported spline built from its control points and shows it as a selectable, drawable 2D
 * outline with an empty fill. The geometry stays in the Spline3, and each call to CreateV2DObject
 * and AddBounds discretizes it afresh, so both work on the discretized points.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using TeighaX;

namespace Brivelin.PlugIns.DxfImport.Entities
{
  #region class AcadImportSpline

  /// <summary>
  /// Class to describe a generic 2D OpenDWG-Spline entity.
  /// </summary>
  [Serializable]
  public class AcadImportSpline : AcadImportEntity, IDisposable
  {
    // Attributes

    private readonly Spline3 spline;
    private LineProperties lineProps;
    private bool disposed;

    // Constructors & Destructor.

    public AcadImportSpline(IAcadEntity entity, Poly3 controlPoints)
      : base(entity)
    {
      // Only the Spline3 built from the control points is kept as a field.
      this.spline = new Spline3(controlPoints);
      this.lineProps = new LineProperties();
    }

    public AcadImportSpline(AcadImportSpline source)
      : base(source)
    {
      // The spline and the line settings are cloned rather than shared with the source.
      this.spline = (Spline3)source.spline.Clone();
      this.lineProps = (LineProperties)source.lineProps.Clone();
    }

    protected AcadImportSpline(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      // The spline is read back from the "spline" key written by GetObjectData, so the two keys
      // must stay the same.
      this.spline = (Spline3)info.GetValue("spline", typeof(Spline3));
      this.lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
    }

    // Methods.

    public override object Clone()
    {
      return new AcadImportSpline(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (!disposed)
      {
        if (disposing)
          if (this.lineProps != null) { this.lineProps.Dispose(); this.lineProps = null; }
      }
      disposed = true;
    }

    public void Dispose()
    {
      this.Dispose(true);
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("spline", this.spline);
      info.AddValue("LineProps", this.lineProps);
    }

    public override void CopyValuesTo(AcadImportEntity destEntity)
    {
      if (destEntity == null) throw new BaseArgumentNullException("destEntity");
      if (Object.ReferenceEquals(destEntity, this)) return;
      AcadImportSpline toSpline = destEntity as AcadImportSpline;
      if (!(destEntity is AcadImportSpline))
        throw new BaseArgumentException("Parameter 'destEntity' is not of " +
          "type 'AcadImportSpline'!");
      base.CopyValuesTo(destEntity);
      // The spline field is readonly, so its values are copied into the destination's existing
      // Spline3.
      toSpline.spline.CopyValuesFrom(this.spline);
      toSpline.lineProps.CopyValuesFrom(this.lineProps);
    }

    public override V2DObject CreateV2DObject()
    {
      return new V2DPolygon(new Poly2(this.spline.Discretize(),
        AxisType.XY),
        HatchFillProperties.Empty, this.lineProps,
        V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Drawable);
    }

    public override void AddBounds(BBox2 boundingBox)
    {
      // The bounds come from the same Discretize call that CreateV2DObject draws from, rather than
      // from the control points.
      BBox3 thePolyBBox = this.spline.Discretize().GetBBox();
      boundingBox.AddBounds(thePolyBBox);
    }

    public override void Translate(Vector2 translation)
    {
      // The 2D offset is turned into a Vector3 and applied to the whole spline.
      this.spline.Translate(new Vector3(translation));
    }

    // Properties.

    public LineProperties LineProps { get { return this.lineProps; } }
  }

  #endregion
}
