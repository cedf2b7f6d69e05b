/*
 * Wraps an imported polyline as a 3D polygon with line settings and turns it into a selectable,
 * drawable 2D outline with an empty fill. The caller supplies the poly, and cloning, serialization
 * under the keys "poly" and "LineProps", and CopyValuesTo all carry both members.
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
  #region class AcadImportPolyLine

  /// <summary>
  /// Class to describe a generic 2D OpenDWG-PolyLine entity.
  /// </summary>
  [Serializable]
  public class AcadImportPolyLine : AcadImportEntity, IDisposable
  {
    // Attributes

    private readonly Poly3 poly;
    private LineProperties lineProps;
    private bool disposed;

    // Constructors & Destructor.

    public AcadImportPolyLine(IAcadEntity entity, Poly3 poly)
      : base(entity)
    {
      // The given Poly3 is stored without taking a Clone, unlike in the copy constructor.
      this.poly = poly;
      this.lineProps = new LineProperties();
    }

    public AcadImportPolyLine(AcadImportPolyLine source)
      : base(source)
    {
      this.poly = (Poly3)source.poly.Clone();
      this.lineProps = (LineProperties)source.lineProps.Clone();
    }

    protected AcadImportPolyLine(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      this.poly = (Poly3)info.GetValue("poly", typeof(Poly3));
      this.lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
    }

    // Methods.

    public override object Clone()
    {
      return new AcadImportPolyLine(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (!disposed)
      {
        // Only lineProps is disposed and set to null, and the poly is left alone; LineProps
        // returns null from then on.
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
      info.AddValue("poly", this.poly);
      info.AddValue("LineProps", this.lineProps);
    }

    public override void CopyValuesTo(AcadImportEntity destEntity)
    {
      // A null destination or one of another type throws, and copying onto itself does nothing.
      if (destEntity == null) throw new BaseArgumentNullException("destEntity");
      if (Object.ReferenceEquals(destEntity, this)) return;
      AcadImportPolyLine toPolyLine = destEntity as AcadImportPolyLine;
      if (!(destEntity is AcadImportPolyLine))
        throw new BaseArgumentException("Parameter 'destEntity' is not of " +
          "type 'AcadImportPolyLine'!");
      base.CopyValuesTo(destEntity);
      // The poly field is readonly, so its values are copied into the destination's existing poly
      // rather than reassigned.
      toPolyLine.poly.CopyValuesFrom(this.poly);
      toPolyLine.lineProps.CopyValuesFrom(this.lineProps);
    }

    public override V2DObject CreateV2DObject()
    {
      // No point-count check is made here, unlike for the hatch, so an empty poly still yields a
      // polygon; the Poly2 is built from the XY axes of the 3D points.
      return new V2DPolygon(new Poly2(this.poly, AxisType.XY),
        HatchFillProperties.Empty, this.lineProps,
        V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Drawable);
    }

    public override void AddBounds(BBox2 boundingBox)
    {
      BBox3 thePolyBBox = this.poly.GetBBox();
      boundingBox.AddBounds(thePolyBBox);
    }

    public override void Translate(Vector2 translation)
    {
      // Only x and y change; the z offset passed is 0.
      this.poly.Translate(translation.x, translation.y, 0);
    }

    // Properties.

    public LineProperties LineProps { get { return this.lineProps; } }
  }

  #endregion
}
