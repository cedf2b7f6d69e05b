/*
 * Keeps an imported lightweight polyline as a 2D polygon with its own line properties, and turns
 * it into a drawable, selectable V2DPolygon with no hatch fill. It can be cloned, serialized and
 * copied into another entity of the same type. It can also add its bounds to a shared box and be
 * moved in place. The serialization constructor reads the same keys that GetObjectData writes, so
 * the two must change together. After Dispose(true), LineProps returns null.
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
  #region class AcadImportLWPolyLine

  /// <summary>
  /// Class to describe a lightweight (2D) polyline entity.
  /// </summary>
  [Serializable]
  public class AcadImportLWPolyLine : AcadImportEntity, IDisposable
  {
    // Attributes

    private readonly Poly2 poly;
    /// <summary>
    /// Owned by this entity: it starts empty in the first constructor and is released by Dispose.
    /// </summary>
    private LineProperties lineProps;
    /// <summary>
    /// Set by the first Dispose call, so the line properties are released at most once.
    /// </summary>
    private bool disposed;

    // Constructors & Destructor.

    public AcadImportLWPolyLine(IAcadEntity entity, Poly2 poly)
      : base(entity)
    {
      this.poly = poly;
      this.lineProps = new LineProperties();
    }

    /// <summary>
    /// Copy constructor used by Clone: the new entity gets its own clones of the polygon and the
    /// line properties.
    /// </summary>
    public AcadImportLWPolyLine(AcadImportLWPolyLine source)
      : base(source)
    {
      this.poly = (Poly2)source.poly.Clone();
      this.lineProps = (LineProperties)source.lineProps.Clone();
    }

    /// <summary>
    /// Deserialization constructor; it reads "poly" and "LineProps", the keys GetObjectData writes.
    /// </summary>
    protected AcadImportLWPolyLine(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      this.poly = (Poly2)info.GetValue("poly", typeof(Poly2));
      this.lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
    }

    // Methods.

    public override object Clone()
    {
      return new AcadImportLWPolyLine(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      // Later calls do nothing.
      if (!disposed)
      {
        // Only explicit disposal releases lineProps; with disposing false nothing is released, but
        // the flag is still set.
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
      if (destEntity == null) throw new BaseArgumentNullException("destEntity");
      // Copying onto itself is a no-op.
      if (Object.ReferenceEquals(destEntity, this)) return;
      AcadImportLWPolyLine toEntity = destEntity as AcadImportLWPolyLine;
      if (toEntity == null)
        throw new BaseArgumentException("Parameter 'destEntity' is not of type 'AcadImportLWPolyLine'!");
      // The base values are copied only after the type check, so a destination of the wrong type
      // is left unchanged.
      base.CopyValuesTo(destEntity);
      // Values go into the destination's existing polygon and line properties; the readonly field
      // is never replaced.
      toEntity.poly.CopyValuesFrom(this.poly);
      toEntity.lineProps.CopyValuesFrom(this.lineProps);
    }

    public override V2DObject CreateV2DObject()
    {
      // The line properties object is handed to the V2DPolygon, not cloned.
      return new V2DPolygon(new Poly2(this.poly),
        HatchFillProperties.Empty, this.lineProps,
        V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Drawable);
    }

    public override void AddBounds(BBox2 boundingBox)
    {
      // Grows the caller's box to take in the polygon's bounding box.
      boundingBox.Add(this.poly.GetBBox());
    }

    public override void Translate(Vector2 translation)
    {
      this.poly.Translate(translation.x, translation.y);
    }

    // Properties.

    public LineProperties LineProps { get { return this.lineProps; } }
  }

  #endregion
}
