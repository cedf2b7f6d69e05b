/*
 * Keeps an imported line as an open two-point Poly3 with its own line properties, and turns it
 * into a selectable, drawable V2DPolygon with no fill. It can be cloned, serialized under "line"
 * and "LineProps", copied into another AcadImportLine, bounded and moved in place. The
 * deserialization constructor must read the same keys GetObjectData writes. Dispose releases the
 * line properties and sets the field to null, so after disposal LineProps returns null.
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
  #region class AcadImportLine

  /// <summary>
  /// Class to describe a line entity.
  /// </summary>
  [Serializable]
  public class AcadImportLine : AcadImportEntity, IDisposable
  {
    // Attributes

    private readonly Poly3 line;
    /// <summary>
    /// Owned by this entity: it starts as default properties and is released by Dispose.
    /// </summary>
    private LineProperties lineProps;
    /// <summary>
    /// Set by the first Dispose call, so the release runs once.
    /// </summary>
    private bool disposed;

    // Constructors & Destructor.

    public AcadImportLine(IAcadEntity entity, Vector3 startPoint, Vector3 endPoint)
      : base(entity)
    {
      // The line is kept as an open polygon of its two points.
      this.line = new Poly3(new[] { new Vector3(startPoint), new Vector3(endPoint) }) { Closed = false };
      this.lineProps = new LineProperties();
    }

    /// <summary>
    /// Copy constructor behind Clone: it gives the new line its own clones of the polygon and the
    /// properties.
    /// </summary>
    public AcadImportLine(AcadImportLine source)
      : base(source)
    {
      this.line = (Poly3)source.line.Clone();
      this.lineProps = (LineProperties)source.lineProps.Clone();
    }

    /// <summary>
    /// Reads back the keys written by GetObjectData.
    /// </summary>
    protected AcadImportLine(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      this.line = (Poly3)info.GetValue("line", typeof(Poly3));
      this.lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
    }

    // Methods.

    public override object Clone()
    {
      return new AcadImportLine(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      // A repeated call is a no-op.
      if (!disposed)
      {
        // The properties are released only on explicit disposal; the flag is set either way.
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
      info.AddValue("line", this.line);
      info.AddValue("LineProps", this.lineProps);
    }

    public override void CopyValuesTo(AcadImportEntity destEntity)
    {
      if (destEntity == null) throw new BaseArgumentNullException("destEntity");
      // A self-copy returns at once.
      if (Object.ReferenceEquals(destEntity, this)) return;
      AcadImportLine toEntity = destEntity as AcadImportLine;
      if (toEntity == null)
        throw new BaseArgumentException("Parameter 'destEntity' is not of type 'AcadImportLine'!");
      // Runs after the type check, so a wrong destination type throws before anything changes.
      base.CopyValuesTo(destEntity);
      // Copies into the destination's existing polygon; the readonly reference stays the same.
      toEntity.line.CopyValuesFrom(this.line);
      toEntity.lineProps.CopyValuesFrom(this.lineProps);
    }

    public override V2DObject CreateV2DObject()
    {
      // A line is drawn as an open outline without fill, projected onto the XY plane.
      return new V2DPolygon(new Poly2(this.line, AxisType.XY),
        HatchFillProperties.Empty, this.lineProps,
        V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Drawable);
    }

    public override void AddBounds(BBox2 boundingBox)
    {
      // Widens the caller's 2D box with the bounding box of the line.
      boundingBox.AddBounds(this.line.GetBBox());
    }

    public override void Translate(Vector2 translation)
    {
      // Only X and Y move; Z stays as it is, so a translation of (2, 3) takes (1, 1, 5) to (3, 4,
      // 5).
      this.line.Translate(translation.x, translation.y, 0);
    }

    // Properties.

    public LineProperties LineProps { get { return this.lineProps; } }
  }

  #endregion
}
