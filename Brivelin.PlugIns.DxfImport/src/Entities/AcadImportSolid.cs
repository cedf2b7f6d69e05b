/*
 * Wraps an imported solid as a filled region: a 3D polygon with line settings and a fill that
 * starts out solid black, drawn as a selectable, drawable 2D polygon. Cloning, serialization and
 * CopyValuesTo all carry poly, lineProps and fillProps, and Dispose releases only the two property
 * objects.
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
using Brivelin.CyUtil.Attributes;
using Brivelin.CyUtil.Serialization;
using TeighaX;

namespace Brivelin.PlugIns.DxfImport.Entities
{
  #region class AcadImportSolid

  /// <summary>
  /// Class to describe a generic 2D OpenDWG-Solid entity.
  /// </summary>
  [Serializable, ClassVersion(10)]
  public class AcadImportSolid : AcadImportEntity, IDisposable
  {
    // Constants

    private const int SERIALIZED_VERSION = 10;

    // Attributes

    private readonly Poly3 poly;
    private LineProperties lineProps;
    private HatchFillProperties fillProps;
    private bool disposed;

    // Constructors & Destructor.

    public AcadImportSolid(IAcadEntity entity, Poly3 poly)
      : base(entity)
    {
      // The caller's Poly3 is kept without cloning, and the fill defaults to solid black, which
      // CreateV2DObject passes on unchanged.
      this.poly = poly;
      this.lineProps = new LineProperties();
      this.fillProps = new HatchFillProperties(FillStyle.Solid, System.Drawing.Color.Black);
    }

    public AcadImportSolid(AcadImportSolid source)
      : base(source)
    {
      // Each member is cloned, so the copy shares no poly or style object with the source.
      this.poly = (Poly3)source.poly.Clone();
      this.lineProps = (LineProperties)source.lineProps.Clone();
      this.fillProps = (HatchFillProperties)source.fillProps.Clone();
    }

    protected AcadImportSolid(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      this.poly = (Poly3)info.GetValue("poly", typeof(Poly3));
      this.lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
      // Below class version 10, FillProps is read as a plain FillProperties and wrapped in a
      // HatchFillProperties; from version 10 on it is read as a HatchFillProperties directly.
      if (Brivelin.CyUtil.Serialization.Util.GetCurrentClassVersion(this.GetType().FullName) < 10)
        this.fillProps = new HatchFillProperties((FillProperties)info.GetValue("FillProps", typeof(FillProperties)));
      else
        this.fillProps = (HatchFillProperties)info.GetValue("FillProps", typeof(HatchFillProperties));
    }

    // Methods.

    public override object Clone()
    {
      return new AcadImportSolid(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (!disposed)
      {
        if (disposing)
        {
          // Both property objects are disposed and nulled only once; afterwards LineProps and
          // FillProps return null.
          if (this.lineProps != null) { this.lineProps.Dispose(); this.lineProps = null; }
          if (this.fillProps != null) { this.fillProps.Dispose(); this.fillProps = null; }
        }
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
      info.AddValue("FillProps", this.fillProps);
    }

    public override void CopyValuesTo(AcadImportEntity destEntity)
    {
      // A null destination or one of another type throws, and copying onto itself returns at once.
      if (destEntity == null) throw new BaseArgumentNullException("destEntity");
      if (Object.ReferenceEquals(destEntity, this)) return;
      AcadImportSolid toSolid = destEntity as AcadImportSolid;
      if (!(destEntity is AcadImportSolid))
        throw new BaseArgumentException("Parameter 'destEntity' is not of " +
          "type 'AcadImportSolid'!");
      base.CopyValuesTo(destEntity);
      // Values go into the destination's existing objects, since poly is readonly and the property
      // references are kept.
      toSolid.poly.CopyValuesFrom(this.poly);
      toSolid.lineProps.CopyValuesFrom(this.lineProps);
      toSolid.fillProps.CopyValuesFrom(this.fillProps);
    }

    public override V2DObject CreateV2DObject()
    {
      // No empty-poly check is made, so a polygon is built even from zero points.
      return new V2DPolygon(new Poly2(this.poly, AxisType.XY),
        this.fillProps, this.lineProps,
        V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Drawable);
    }

    public override void AddBounds(BBox2 boundingBox)
    {
      // The poly's 3D bounding box widens the given 2D box.
      BBox3 thePolyBBox = this.poly.GetBBox();
      boundingBox.AddBounds(thePolyBBox);
    }

    public override void Translate(Vector2 translation)
    {
      this.poly.Translate(translation.x, translation.y, 0);
    }

    // Properties.

    public LineProperties LineProps { get { return this.lineProps; } }
    public FillProperties FillProps { get { return this.fillProps; } }
  }

  #endregion
}
