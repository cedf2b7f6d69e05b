/*
 * Keeps an ellipse or elliptic arc read from a CAD entity as an Arc3 with its own LineProperties,
 * and turns it into a 2D polygon for display. Drawing and bounds both use the same discretized
 * outline. Copying, cloning and serialization carry the arc and line properties along with the
 * base entity data.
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
  #region class AcadImportEllipse

  /// <summary>
  /// Class to describe an ellipse (or elliptic arc) entity.
  /// </summary>
  [Serializable]
  public class AcadImportEllipse : AcadImportEntity, IDisposable
  {
    // Attributes

    private readonly Arc3 arc;
    /// <summary>
    /// Owned by this entity: it is created new or cloned, never shared with a source, and disposed
    /// in Dispose.
    /// </summary>
    private LineProperties lineProps;
    private bool disposed;

    // Constructors & Destructor.

    public AcadImportEllipse(IAcadEntity entity, Vector3 center, double majorRadius, double minorRadius, Vector3 startPoint, Vector3 endPoint, Vector3 normal)
      : base(entity)
    {
      // A full ellipse has the same start and end point; the arc then runs once round.
      this.arc = new Arc3(center, majorRadius, minorRadius, startPoint, endPoint, normal);
      // Each new ellipse starts with default line properties of its own.
      this.lineProps = new LineProperties();
    }

    /// <summary>
    /// A deep copy: the arc and line properties are cloned, so the copy can be changed on its own.
    /// </summary>
    public AcadImportEllipse(AcadImportEllipse source)
      : base(source)
    {
      this.arc = (Arc3)source.arc.Clone();
      this.lineProps = (LineProperties)source.lineProps.Clone();
    }

    /// <summary>
    /// Reads the arc and line properties under the keys GetObjectData writes.
    /// </summary>
    protected AcadImportEllipse(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      this.arc = (Arc3)info.GetValue("arc", typeof(Arc3));
      this.lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
    }

    // Methods.

    public override object Clone()
    {
      return new AcadImportEllipse(this);
    }

    /// <summary>
    /// Disposes the line properties only on an explicit dispose and only once; afterwards LineProps
    /// returns null.
    /// </summary>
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
      info.AddValue("arc", this.arc);
      info.AddValue("LineProps", this.lineProps);
    }

    /// <summary>
    /// Copies into an existing ellipse in place, since its arc is readonly and cannot be replaced.
    /// A null destination throws, copying onto itself does nothing, and any other entity type
    /// throws.
    /// </summary>
    public override void CopyValuesTo(AcadImportEntity destEntity)
    {
      if (destEntity == null) throw new BaseArgumentNullException("destEntity");
      if (Object.ReferenceEquals(destEntity, this)) return;
      AcadImportEllipse toEntity = destEntity as AcadImportEllipse;
      if (toEntity == null)
        throw new BaseArgumentException("Parameter 'destEntity' is not of type 'AcadImportEllipse'!");
      base.CopyValuesTo(destEntity);
      toEntity.arc.CopyValuesFrom(this.arc);
      toEntity.lineProps.CopyValuesFrom(this.lineProps);
    }

    /// <summary>
    /// The discretized arc becomes an unfilled XY polygon, drawn with this entity's line properties
    /// and marked selectable and drawable.
    /// </summary>
    public override V2DObject CreateV2DObject()
    {
      return new V2DPolygon(new Poly2(this.arc.Discretize(false), AxisType.XY),
        HatchFillProperties.Empty, this.lineProps,
        V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Drawable);
    }

    /// <summary>
    /// The bounds come from the same discretized points the polygon is drawn from, so they match
    /// what is displayed.
    /// </summary>
    public override void AddBounds(BBox2 boundingBox)
    {
      boundingBox.AddBounds(this.arc.Discretize(false).GetBBox());
    }

    public override void Translate(Vector2 translation)
    {
      // The 2D offset is turned into a Vector3 for the 3D arc.
      this.arc.Translate(new Vector3(translation));
    }

    // Properties.

    public LineProperties LineProps { get { return this.lineProps; } }
  }

  #endregion
}
