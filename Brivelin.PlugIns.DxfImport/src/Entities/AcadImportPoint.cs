/*
 * Keeps an imported point entity as one 3D vector and shows it as a V2DPoint with default marker
 * properties. Like the other import entities, it supports cloning, serialization under the key
 * "point", copying into another AcadImportPoint, adding its bounds and moving. It has no line
 * properties and nothing to dispose.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyUtil;
using TeighaX;

namespace Brivelin.PlugIns.DxfImport.Entities
{
  /// <summary>
  /// Class to describe a point entity.
  /// </summary>
  [Serializable]
  public class AcadImportPoint : AcadImportEntity
  {
    /// <summary>
    /// Position of the point as imported; it is changed in place by Translate and CopyValuesTo.
    /// </summary>
    private readonly Vector3 point;

    public AcadImportPoint(IAcadEntity entity, Vector3 point)
      : base(entity)
    {
      this.point = point;
    }

    public AcadImportPoint(AcadImportPoint source)
      : base(source)
    {
      // The copy gets its own Vector3 built from the source point.
      this.point = new Vector3(source.point);
    }

    protected AcadImportPoint(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      // "point" is the key GetObjectData writes.
      this.point = (Vector3)info.GetValue("point", typeof(Vector3));
    }

    public override object Clone()
    {
      return new AcadImportPoint(this);
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("point", this.point);
    }

    public override void CopyValuesTo(AcadImportEntity destEntity)
    {
      if (destEntity == null) throw new BaseArgumentNullException("destEntity");
      // Copying onto itself changes nothing.
      if (Object.ReferenceEquals(destEntity, this)) return;
      AcadImportPoint toPoint = destEntity as AcadImportPoint;
      if (toPoint == null)
        throw new BaseArgumentException("Parameter 'destEntity' is not of type 'AcadImportPoint'!");
      // The type is checked first, so a wrong destination throws before any value is copied.
      base.CopyValuesTo(destEntity);
      toPoint.point.CopyValuesFrom(this.point);
    }

    public override V2DObject CreateV2DObject()
    {
      // A new MarkerProperties is created for each call; the point keeps no marker settings of its
      // own.
      return new V2DPoint(new Vector2(this.point), new MarkerProperties());
    }

    public override void AddBounds(BBox2 boundingBox)
    {
      // A point adds only its own X/Y position to the box.
      boundingBox.Add(new Vector2(this.point));
    }

    public override void Translate(Vector2 translation)
    {
      // Z is left as it is.
      this.point.Translate(translation.x, translation.y, 0);
    }
  }
}
