/*
 * Binds imported line style and texture mapping data to wall segments and AEC materials. A
 * WallSegmentBinding finds a segment by wall side (0–3) and segment index on the parent wall, and
 * writes its line color and pen into the wall face line properties chosen by the segment's
 * material ID. It then evaluates its segment TextureMapping with the segment's material index, and
 * its floor TextureMapping on material 0 of the floor when the segment references a BRoom with a
 * floor. TextureMapping reads one mapping record from a binary stream and builds a texture
 * transform from it. On evaluation it assigns the texture found by ID and copies the transform
 * into the texture transform list.
 */
using System.Drawing;
using AcpDialogs;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Model;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Collections = Brivelin.CyMath.Collections;
using Wall = Brivelin.CyAEC.Elements.Wall;

namespace AcpImport
{
  #region Evaluation routine data

  #region Evaluation data

  internal class WallSegmentBinding : ITagItem
  {
    #region Variables

    /// <summary>
    /// The side and segment indexes start at -1, which HasValidSegmentIndex and Evaluate reject
    /// until both are set.
    /// </summary>
    private int _wallSideIndex = -1;
    private int _wallSegmentIndex = -1;
    private Color _lineColor = Color.Black;
    private PenStyle _linePen;
    private TextureMapping _segmentTexProps;
    private TextureMapping _floorTexProps;
    private int _roomId;

    #endregion //Variables

    #region Constructors

    public WallSegmentBinding()
      : base()
    {
    }

    /// <summary>
    /// Clone constructor.
    /// </summary>
    public WallSegmentBinding(WallSegmentBinding source)
      : base(source)
    {
      _wallSideIndex = source._wallSideIndex;
      _wallSegmentIndex = source._wallSegmentIndex;
      _lineColor = source._lineColor;
      _linePen = source._linePen;
      // The texture mappings are copied into new TextureMapping objects rather than shared, so
      // evaluating a clone, which sets MatIndex, leaves the source's mappings untouched.
      _segmentTexProps = new TextureMapping(source._segmentTexProps);
      _floorTexProps = new TextureMapping(source._floorTexProps);
    }
    /// <summary>
    /// Creates a copy of this object and its children.
    /// </summary>
    /// <returns>The new object.</returns>
    public override object Clone()
    {
      return new WallSegmentBinding(this);
    }

    #endregion //Constructors
    #region Properties

    public int WallSegmentIndex
    {
      get { return _wallSegmentIndex; }
      set { _wallSegmentIndex = value; }
    }

    public int WallSideIndex
    {
      get { return _wallSideIndex; }
      set { _wallSideIndex = value; }
    }

    public Color LineColor
    {
      get { return _lineColor; }
      set { _lineColor = value; }
    }

    public PenStyle LinePen
    {
      get { return _linePen; }
      set { _linePen = value; }
    }

    public TextureMapping SegmentTexProps
    {
      get { return _segmentTexProps; }
      set { _segmentTexProps = value; }
    }

    public TextureMapping FloorTexProps
    {
      get { return _floorTexProps; }
      set { _floorTexProps = value; }
    }

    public int RoomID
    {
      get { return _roomId; }
      set { _roomId = value; }
    }

    #endregion //Properties

    #region General methods

    /// <summary>
    /// Checks, without throwing, the indexes that GetWallSegment and Evaluate rely on: a side index
    /// from 0 to 3 and a segment index inside that side's Segments list.
    /// </summary>
    public bool HasValidSegmentIndex(BaseWall parentWall)
    {
      if (parentWall == null)
        return false;

      if (_wallSideIndex < 0 || _wallSideIndex > 3)
        return false;
      if (_wallSegmentIndex < 0 || _wallSegmentIndex >= parentWall.WallSides[_wallSideIndex].Segments.Count)
        return false;

      return true;
    }

    /// <returns><c>null</c> is returned if <paramref name="parentWall"/> is null, else the wall segment.</returns>
    /// <remarks>Be sure <see cref="HasValidSegmentIndex"/> returns <c>true</c> for the same wall before calling this method!</remarks>
    public Wall.WallSegment GetWallSegment(BaseWall parentWall)
    {
      if (parentWall == null)
        return null;
      return parentWall.WallSides[_wallSideIndex].Segments[_wallSegmentIndex];
    }

    public override void Evaluate(ImportData importData, AECProperties aecProps)
    {
      // Nothing is applied when the properties have no materials, the parent is not a BaseWall, or
      // either index is out of range.
      if (importData == null || aecProps == null || aecProps.Materials.Count == 0)
        return;
      // Determine direct reference to the parent wall
      BaseWall parentWall = aecProps.Parent as BaseWall;
      if (parentWall == null || _wallSideIndex < 0 || _wallSideIndex > 3)
        return;
      Wall.WallSide wallSide = parentWall.WallSides[_wallSideIndex];
      if (_wallSegmentIndex < 0 || _wallSegmentIndex >= wallSide.Segments.Count)
        return;
      Wall.WallSegment wallSeg = wallSide.Segments[_wallSegmentIndex];

      #region Color and Pen Style

      // Set color/pen style of the material
      int wpIdx = wallSeg.MatID - 2;
      // Line properties are indexed by material ID minus 2, so MatID 3 uses WallFaceLineProps[1];
      // IDs below 2 or past the end of the list change no line style.
      if (wpIdx >= 0 && wpIdx < parentWall.Props.WallFaceLineProps.Count)
      {
        LineProperties wallFaceLineProps = parentWall.Props.WallFaceLineProps[wpIdx];
        wallFaceLineProps.LineColor = _lineColor;
        wallFaceLineProps.PenStyle = _linePen;
      }

      #endregion //Color and Pen Style
      #region Texture properties

      // Texture properties
      _segmentTexProps.MatIndex = wallSeg.MatID;
      // The segment mapping targets the segment's own material slot on the wall properties.
      _segmentTexProps.Evaluate(importData, aecProps);

      // The floor mapping is applied only when the segment's Reference is a BRoom with a floor,
      // and always to material 0 of that floor's properties.
      BRoom refMaterial = (wallSeg.Reference as BRoom);
      if (refMaterial != null && refMaterial.Floor != null)
      {
        _floorTexProps.MatIndex = 0;
        _floorTexProps.Evaluate(importData, refMaterial.Floor.FloorProps);
      }

      #endregion //Texture properties
    }

    #endregion //General methods
  }

  /// <summary>
  /// One imported texture assignment: whether the material is textured, a color, the texture ID
  /// looked up in ImportData, and a transform. MatIndex starts at -1 and is set by the caller
  /// before Evaluate.
  /// </summary>
  internal class TextureMapping : ITagItem
  {
    #region Variables

    private bool _mixColorAndTexture = false;
    private bool _useTextureDimensions;
    private int _texIndex;
    private int _matIndex = -1;
    private bool _textured = true;
    private Color _color = Color.White;
    private readonly Transform3D _texTransform = new Transform3D();

    #endregion //Variables

    #region Constructors

    public TextureMapping()
      : base()
    {
    }

    public TextureMapping(System.IO.BinaryReader reader)
      : base()
    {
      ReadFromStream(reader);
    }

    /// <summary>
    /// Clone constructor.
    /// </summary>
    public TextureMapping(TextureMapping source)
      : base(source)
    {
      _textured = source._textured;
      _mixColorAndTexture = source._mixColorAndTexture;
      _color = source._color;
      _useTextureDimensions = source._useTextureDimensions;
      _texIndex = source._texIndex;
      _texTransform.CopyValuesFrom(source._texTransform);
    }
    /// <summary>
    /// Creates a copy of this object and its children.
    /// </summary>
    /// <returns>The new object.</returns>
    public override object Clone()
    {
      return new TextureMapping(this);
    }

    #endregion //Constructors
    #region Properties

    public int MatIndex
    {
      get { return _matIndex; }
      set { _matIndex = value; }
    }

    public bool Textured
    {
      get { return _textured; }
    }

    public bool MixColorAndTexture
    {
      get { return _mixColorAndTexture; }
    }

    public Color Color
    {
      get { return _color; }
    }

    public bool UseTexDimensions
    {
      get { return _useTextureDimensions; }
    }

    public int TexIndex
    {
      get { return _texIndex; }
      set { _texIndex = value; }
    }

    public Transform3D TexTransform
    {
      get { return _texTransform; }
    }

    /// <summary>
    /// Returns the same Transform3D instance as TexTransform.
    /// </summary>
    public Transform3D TextureTransformation
    {
      get { return _texTransform; }
    }

    #endregion //Properties

    #region General methods

    /// <summary>
    /// Reads in this order: two booleans, a color stored as floats, the X scale, the Y scale, the
    /// rotation, eight skipped bytes, a texture-dimensions boolean, the texture ID, then the X and
    /// Y offsets. With a null or unreadable reader it returns without reading and keeps the current
    /// values.
    /// </summary>
    public void ReadFromStream(System.IO.BinaryReader reader)
    {
      if (reader == null || !reader.BaseStream.CanRead)
        return;

      // Read data
      _textured = reader.ReadBoolean();
      _mixColorAndTexture = reader.ReadBoolean();
      _color = AcpChunkFile.ReadColorFloats(reader);
      // The following are saved as floats
      float scaleXsupersampled = reader.ReadSingle();
      float scaleYsupersampled = reader.ReadSingle();
      float rotation = reader.ReadSingle();
      // Skip two floats
      reader.BaseStream.Position += 4;
      reader.BaseStream.Position += 4;
      _useTextureDimensions = reader.ReadBoolean();
      _texIndex = reader.ReadInt32();
      float transX = reader.ReadSingle();
      float transY = reader.ReadSingle();

      // Build texture transformation matrix
      _texTransform.Reset();
      // The stored scales become reciprocal factors, so a scale of 2.0 gives 0.5, and they are
      // applied before the rotation and the offset; every value passes through Util.Round first.
      _texTransform.Scale(1.0 / Util.Round(scaleXsupersampled), 1.0 / Util.Round(scaleYsupersampled));
      _texTransform.Rotate(Util.Round(rotation));
      _texTransform.Move(Util.Round(transX), Util.Round(transY));
    }

    /// <summary>
    /// For opening object properties, every textured visualization material of the parent object
    /// gets the texture with TexIndex regardless of MatIndex, and the method ends there. For other
    /// properties only the material at MatIndex is textured, and only when Textured is set and the
    /// texture is loaded. The transform is copied to that slot of TextureTransformList whenever the
    /// index is in range.
    /// </summary>
    public override void Evaluate(ImportData importData, AECProperties aecProps)
    {
      if (importData == null || aecProps == null)
        return;
      OpeningObjectProperties oopProps = aecProps as OpeningObjectProperties;
      if (oopProps != null)
      {
        BaseOpeningObject parent = oopProps.Parent as BaseOpeningObject;
        if (parent == null)
          return;
        foreach (IMaterial material in parent.VisualizationMaterials)
        {
          if (material != null && material.HasTexture)
          {
            TextureFile tex = importData.FindTextureById(_texIndex);
            if (tex != null && tex.Texture != null)
              material.BaseTexture = tex.Texture;
          }
        }
        return;
      }

      #region Texture properties

      if (_matIndex >= 0 && _matIndex < aecProps.Materials.Count)
      {
        IAECMaterial mat = aecProps.Materials[_matIndex];
        if (_textured)
        {
          TextureFile tex = importData.FindTextureById(_texIndex);
          if (tex != null && tex.Texture != null && mat.VisuMaterial != null)
            mat.VisuMaterial.BaseTexture = tex.Texture;
        }
      }

      // Texture transformation matrix
      Collections.Transform3DList matrixList = aecProps.TextureTransformList;
      if (matrixList != null && _matIndex >= 0 && _matIndex < matrixList.Count)
        matrixList[_matIndex].CopyValuesFrom(_texTransform);

      #endregion //Texture properties
    }

    #endregion //General methods
  }

  #endregion
  #endregion //Evaluation routine data
}
