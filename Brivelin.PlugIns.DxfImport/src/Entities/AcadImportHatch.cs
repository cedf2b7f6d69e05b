/*
 * Converts one hatch entity read through the TeighaX interfaces into a closed 3D polygon with line
 * and fill settings, and turns it into a selectable, drawable 2D polygon for display. The reading
 * constructor sets defaults and calls ReadHatch, which picks the fill from the hatch pattern and
 * then takes the boundary vertices from the filer buffer. Any exception while reading is logged,
 * and the entity keeps whatever poly and fill state had been set by then.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyUtil.Serialization;
using TeighaX;

namespace Brivelin.PlugIns.DxfImport.Entities
{
  #region class AcadImportHatch

  /// <summary>
  /// Class to describe a generic 2D OpenDWG-Hatch entity.
  /// </summary>
  [Serializable, ClassVersion(10)]
  public class AcadImportHatch : AcadImportEntity, IDisposable
  {
    // Constants

    private const int SERIALIZED_VERSION = 10;

    // Attributes

    private Poly3 poly;
    private Poly2ExList boundaryPolys; // Unused for now.
    private LineProperties lineProps;
    private HatchFillProperties fillProps;
    private bool disposed;

    // Constructors & Destructor.

    public AcadImportHatch(IAcadEntity entity, double scaling)
      : base(entity)
    {
      // Defaults are set before ReadHatch runs, so a hatch that fails to read still has an empty
      // poly, a solid line style and no fill instead of null members.
      this.poly = new Poly3();
      this.lineProps = new LineProperties(LineStyle.Solid);
      this.fillProps = new HatchFillProperties(FillStyle.None, System.Drawing.Color.Black);
      try
      {
        this.ReadHatch(entity, scaling);
      }
      catch (Exception exception)
      {
        // Read failures are logged, not rethrown, so the entity is still created; an empty poly
        // then makes CreateV2DObject return null.
        Logging.Log(this, exception);
      }
    }

    public AcadImportHatch(AcadImportHatch source)
      : base(source)
    {
      // Each member is cloned rather than shared, so the copy's geometry and styles are separate
      // objects from the source's.
      this.poly = (Poly3)source.poly.Clone();
      this.lineProps = (LineProperties)source.lineProps.Clone();
      this.fillProps = (HatchFillProperties)source.fillProps.Clone();
    }

    protected AcadImportHatch(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      this.poly = (Poly3)info.GetValue("poly", typeof(Poly3));
      this.lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
      // When the registered class version of this type is below 10, FillProps is read as a plain
      // FillProperties and wrapped in a HatchFillProperties; otherwise it is read directly.
      if (Brivelin.CyUtil.Serialization.Util.GetCurrentClassVersion(this.GetType().FullName) < 10)
        this.fillProps = new HatchFillProperties((FillProperties)info.GetValue("FillProps", typeof(FillProperties)));
      else
        this.fillProps = (HatchFillProperties)info.GetValue("FillProps", typeof(HatchFillProperties));
    }

    // Methods.

    public override object Clone()
    {
      return new AcadImportHatch(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (!disposed)
      {
        if (disposing)
        {
          // Only the property objects are disposed and nulled, and the poly is left alone;
          // afterwards LineProps and FillProps return null.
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
      if (destEntity == null) throw new BaseArgumentNullException("destEntity");
      if (Object.ReferenceEquals(destEntity, this)) return;
      AcadImportHatch toHatch = destEntity as AcadImportHatch;
      if (!(destEntity is AcadImportHatch))
        throw new BaseArgumentException("Parameter 'destEntity' is not of " +
          "type 'AcadImportHatch'!");
      base.CopyValuesTo(destEntity);
      // Values go into the destination's existing poly and property objects instead of replacing
      // its references.
      toHatch.poly.CopyValuesFrom(this.poly);
      toHatch.lineProps.CopyValuesFrom(this.lineProps);
      toHatch.fillProps.CopyValuesFrom(this.fillProps);
    }

    public override V2DObject CreateV2DObject()
    {
      // A hatch whose boundary could not be read yields no display object, so callers must handle
      // null.
      if (this.poly.Points.Count > 0)
        return new V2DPolygon(new Poly2(this.poly, AxisType.XY),
          this.fillProps, this.lineProps,
          V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Drawable);
      else
        return null;
    }

    public override void AddBounds(BBox2 boundingBox)
    {
      BBox3 thePolyBBox = this.poly.GetBBox();
      boundingBox.AddBounds(thePolyBBox);
    }

    public override void Translate(Vector2 translation)
    {
      this.poly.Translate(translation.x, translation.y, 0);
    }

    /// <summary>
    /// Common internal method for hatch entity transformation.
    /// </summary>
    /// <param name="ent">Hatch entity.</param>
    /// <param name="scaling">Scaling factor.</param>
    private void ReadHatch(IAcadEntity ent, double scaling)
    {
      object buffer = null, bufferObjects = null;
      IAcadHatch hatch = ent as IAcadHatch;
      if (hatch == null)
        throw new BaseArgumentException("Entity is not an 'IAcadHatch'.", "entity");
      // The fill changes only for plain hatch objects with the normal style; every other hatch
      // keeps FillStyle.None.
      if (hatch.HatchObjectType == AcHatchObjectType.acHatchObject &&
          hatch.HatchStyle == AcHatchStyle.acHatchStyleNormal)
      {
        switch (hatch.PatternName)
        {
          case "LINE":
            // An angle within 1e-05 radians of π/4 maps to a backward diagonal hatch, and any
            // other angle leaves the fill unchanged. Example: 0.7854 differs from π/4 by about
            // 1.8e-06 and matches.
            if (Math.Abs(hatch.PatternAngle - Math.PI/4) < 1e-05)
            {
              this.fillProps.HatchStyle = HatchStyle.BackwardDiagonal;
              this.fillProps.FillStyle = FillStyle.Hatched;
            }
            break;
          case "SOLID":
            this.fillProps.FillStyle = FillStyle.Solid;
            break;
          default:
            if (Math.Abs(hatch.PatternAngle - Math.PI/4) < 1e-05)
            {
              this.fillProps.HatchStyle = HatchStyle.BackwardDiagonal;
              this.fillProps.FillStyle = FillStyle.Hatched;
            }
            break;
        }
      }

      // Vertices are extracted only when the hatch has exactly one loop; otherwise the poly stays
      // empty.
      if (hatch.NumberOfLoops == 1)
      {
        IOdaBagFiler bag = new OdaBagFilerClass();
        // The filer fills two arrays that are read in parallel: buff holds a short code for each
        // entry, and bobjs holds the value at the same index.
        bag.ObjectToBuffer(hatch, ref buffer, ref bufferObjects);
        short[] buff = (short[]) buffer;
        object[] bobjs = (object[]) bufferObjects;
        for (int i = 0; i < buff.Length; i++)
        {
          if ((buff[i] == 92))
          {
            int numVerts = ((bobjs[i] is int) ? (int)bobjs[i] : -1);
            if (numVerts < 2)
            {
              // The value after the code-92 entry is taken as the vertex count; a non-int gives -1
              // and, like any count under 3, skips this entry.
              int v2Dcount = ((bobjs[i + 1] is int) ? (int)bobjs[i + 1] : -1);
              if (v2Dcount > 2)
              {
                // Each qualifying entry starts a fresh closed poly, so when several entries match,
                // the last one wins.
                this.poly = new Poly3();
                this.poly.Closed = true;
                for (int j = 0; j < v2Dcount; j++)
                {
                  // Vertex j sits three entries after the previous one, starting three after the
                  // code-92 entry: with i = 5 and a count of 4, indices 8, 11, 14 and 17 are read.
                  // Entries without code 10 or a three-element double array are skipped, so the
                  // poly can end up with fewer points than the count. An index past the end of the
                  // array throws, and the constructor logs it.
                  if (buff[i + 3 + j * 3] == 10)
                  {
                    double[] pathPtArr = bobjs[i + 3 + j * 3] as double[];
                    if (pathPtArr != null && pathPtArr.Length == 3)
                    {
                      Vector3 currPt = new Vector3(pathPtArr[0], pathPtArr[1], pathPtArr[2]);
                      currPt.Scale(scaling, scaling, scaling);
                      this.poly.Points.Add(currPt);
                    }
                  }
                }
              }
            }
          }
        }
      }
    }

    // Properties.

    public LineProperties LineProps { get { return this.lineProps; } }
    public FillProperties FillProps { get { return this.fillProps; } }
    public Poly3 Poly { get { return this.poly; } }
  }

  #endregion
}
