/*
 * Holds the data read from an ACP project and the tag items that later apply parts of it to the
 * created building elements. ProjectInfo.ReadFromFile walks the level, story, project and compass
 * chunks of a ProjectImporter, building a tree of BuildingInfo and StoryEntry nodes and filling
 * the origin, scale and north values. MeshObjectRef and TextureFile rewrite '>'-prefixed file
 * references into paths that begin with RelativePathAsteriskChar, and mesh references are
 * deduplicated through the shared ImportData.MeshObjects list. DoorOpeningSetup.Evaluate reorients
 * an opening against its parent wall and copies door settings, while RoofDefinition classifies its
 * sections by crease count, pitch and height and copies them onto roof style properties.
 */
using System;
using System.Collections.Generic;
using AcpDialogs;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Model;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.AcpLoader;
using CyCore = Brivelin.CyCore;
using CyGUI = Brivelin.CyGUI;
using CyUtil = Brivelin.CyUtil;
using Openings = Brivelin.CyAEC.Elements.Openings;
using Roof = Brivelin.CyAEC.Elements.Roof;
using Wall = Brivelin.CyAEC.Elements.Wall;

namespace AcpImport
{
  #region Node details (items of Details dialog)

  #region Node classes

  /// <summary>
  /// Points into the shared ImportData.MeshObjects list by index, so several references to the same
  /// object file share one ObjectFileItem entry.
  /// </summary>
  internal class MeshObjectRef : IProjectObject
  {
    #region Variables

    /// <summary>
    /// Import data whose MeshObjects list this reference indexes into; MeshObjectInfo reads through
    /// it on every access.
    /// </summary>
    private readonly ImportData _dataRef;
    /// <summary>
    /// Position in _dataRef.MeshObjects, fixed at construction; MeshObjectInfo bounds-checks it on
    /// every read.
    /// </summary>
    private readonly int _objectIndex;
    private List<int> _texIDs;

    #endregion //Variables

    #region Constructors

    /// <summary>
    /// Creates a new <see cref="MeshObjectRef"/> instance.
    /// </summary>
    /// <param name="data">The reference to the ACP file content.</param>
    /// <param name="fileName">Path of the object file.</param>
    public MeshObjectRef(ImportData data, string fileName)
      : base()
    {
      _dataRef = data;

      string name;
      // A '>' marks a prefix to replace: everything up to and including the first '>' is dropped,
      // and the rest is put after RelativePathAsteriskChar and a backslash. For example,
      // "lib>obj\chair.3ds" becomes RelativePathAsteriskChar + "\obj\chair.3ds"; a name without
      // '>' is used unchanged.
      int fileNameStart = fileName.IndexOf('>');
      if (fileNameStart >= 0)
      {
        // Get the substring after the '>' character
        fileNameStart++;
        name = CyUtil.GlobalConfig.RelativePathAsteriskChar +
          @"\" + fileName.Substring(fileNameStart, fileName.Length - fileNameStart);
      }
      else
      {
        name = fileName;
      }
      // A name already in the list reuses its entry, so repeated references to one file share a
      // single ObjectFileItem. A negative result means not found and appends a new item, whose
      // index is the count taken before the Add (3 existing items give index 3).
      _objectIndex = data.FindMeshObjectIndex(name);
      if (_objectIndex < 0)
      {
        _objectIndex = data.MeshObjects.Count;
        data.MeshObjects.Add(new ObjectFileItem(name));
      }
    }

    /// <summary>
    /// Clone constructor.
    /// </summary>
    public MeshObjectRef(MeshObjectRef source)
      : base(source)
    {
      _dataRef = source._dataRef;
      _objectIndex = source._objectIndex;
      // The list reference is copied, so a clone and its source share one texture ID list; it
      // stays null until TexIDs is assigned, because the other constructor never sets it.
      _texIDs = source._texIDs;
    }
    /// <summary>
    /// Creates a copy of this object and its children.
    /// </summary>
    /// <returns>The new object.</returns>
    public override object Clone()
    {
      return new MeshObjectRef(this);
    }

    #endregion //Constructors

    #region Properties

    public ObjectFileItem MeshObjectInfo
    {
      get
      {
        // Returns null instead of throwing when the import data, its list or the stored index is
        // unusable, for example index 5 when the list holds only 5 items.
        if (_dataRef == null || _dataRef.MeshObjects == null)
          return null;
        if (_objectIndex < 0 || _objectIndex >= _dataRef.MeshObjects.Count)
          return null;
        return _dataRef.MeshObjects[_objectIndex];
      }
    }

    public List<int> TexIDs
    {
      get { return _texIDs; }
      set { _texIDs = value; }
    }

    #endregion //Properties
  }

  #endregion
  #endregion //Node details (items of Details dialog)

  #region Evaluation routine data

  #region Evaluation data

  /// <summary>
  /// Tag item holding the imported hinge and opening-side flags of a door or window; Evaluate
  /// applies them to the BaseOpening that owns the properties it receives. IsDoor is fixed at
  /// construction and picks which flags count: doors use LeftHinge and OpensInside, other openings
  /// use SwapLeftRight and SwapInsideOut.
  /// </summary>
  internal class DoorOpeningSetup : ITagItem
  {
    #region Variables

    private bool _swapLeftRight;
    private bool _swapInsideOut;
    private readonly bool _isDoor;
    private bool _leftHinge;
    private bool _opensInside;

    #endregion //Variables

    #region Constructors

    /// <summary>
    /// Defaults to a non-door opening.
    /// </summary>
    public DoorOpeningSetup()
      : this(false)
    {
    }

    public DoorOpeningSetup(bool isDoor)
      : base()
    {
      _isDoor = isDoor;
    }

    /// <summary>
    /// Clone constructor.
    /// </summary>
    public DoorOpeningSetup(DoorOpeningSetup source)
      : base(source)
    {
      _swapLeftRight = source._swapLeftRight;
      _swapInsideOut = source._swapInsideOut;
      _isDoor = source._isDoor;
      _leftHinge = source._leftHinge;
      _opensInside = source._opensInside;
    }
    /// <summary>
    /// Creates a copy of this object and its children.
    /// </summary>
    /// <returns>The new object.</returns>
    public override object Clone()
    {
      return new DoorOpeningSetup(this);
    }

    #endregion //Constructors

    #region Properties

    public bool SwapLeftRight
    {
      get { return _swapLeftRight; }
      set { _swapLeftRight = value; }
    }

    public bool SwapInsideOut
    {
      get { return _swapInsideOut; }
      set { _swapInsideOut = value; }
    }

    public bool IsDoor
    {
      get { return _isDoor; }
    }

    public bool LeftHinge
    {
      get { return _leftHinge; }
      set { _leftHinge = value; }
    }

    public bool OpensInside
    {
      get { return _opensInside; }
      set { _opensInside = value; }
    }

    #endregion //Properties

    #region General methods

    /// <summary>
    /// Does nothing unless the properties' parent is a BaseOpening whose own parent is a BaseWall.
    /// All these early exits happen before InitializeUpdate, so none of them leaves an update
    /// transaction open.
    /// </summary>
    public override void Evaluate(ImportData importData, AECProperties aecProps)
    {
      if (importData == null || aecProps == null)
        return;
      // Determine direct reference to the parent object
      BaseOpening parent = aecProps.Parent as BaseOpening;
      if (parent == null)
        return;
      BaseWall parentWall = parent.Parent as BaseWall;
      if (parentWall == null)
        return;

      // Prepare new normal vector
      bool isOutsideRight = ((parentWall.WallSides[Wall.WallSideType.Right].IsOutside()) ? true : false);
      bool isOutsideLeft = ((parentWall.WallSides[Wall.WallSideType.Left].IsOutside()) ? true : false);
      // The reference normal follows the wall sides' outside flags: the left side's normal is used
      // only when the right side is outside and the left is not, and the right side's normal is
      // used in the three other cases.
      Vector3 newNormal;
      if (isOutsideRight)
      {
        if (isOutsideLeft)
          newNormal = parentWall.WallSides[Wall.WallSideType.Right].GetNormal();
        else
          newNormal = parentWall.WallSides[Wall.WallSideType.Left].GetNormal();
      }
      else
      {
        if (isOutsideLeft)
          newNormal = parentWall.WallSides[Wall.WallSideType.Right].GetNormal();
        else
          newNormal = parentWall.WallSides[Wall.WallSideType.Right].GetNormal();
      }
      // ... inverting it if needed
      if (IsDoor)
      {
        // Doors flip the normal when they open inside; other openings flip it when SwapInsideOut
        // is set.
        if (_opensInside)
          newNormal.Invert();
      }
      else if (_swapInsideOut)
        newNormal.Invert();

      // Start update transaction
      bool oldOTS = parent.InitializeUpdate();
      // Every change to the opening from here on sits between InitializeUpdate and FinalizeUpdate,
      // and FinalizeUpdate receives the value that InitializeUpdate returned.
      parent.RefNormal.CopyValuesFrom(newNormal);
      if (parent.OpeningObjectProps != null)
      {
        // Doors take the stored hinge side directly. For other openings the hinge follows the swap
        // flags: no swaps gives true, SwapLeftRight alone gives false, and with SwapInsideOut set
        // the result equals SwapLeftRight.
        if (IsDoor)
          parent.OpeningObjectProps.LeftHinge = _leftHinge;
        else
          parent.OpeningObjectProps.LeftHinge = (_swapInsideOut ? _swapLeftRight : !_swapLeftRight);
      }

      // The transformation is rebuilt around the existing position. The translation is saved, the
      // matrix is reset to drop the old rotation, RefNormalRotationZ is read after the new normal
      // has been copied in and applied as a Z rotation, and then the matrix is moved back to the
      // saved position.
      Vector3 translation = parent.Transformation.ExtractTranslate();
      parent.Transformation.Reset();
      parent.Transformation.RotateZ(parent.RefNormalRotationZ);
      parent.Transformation.Move(translation);

      if (aecProps is BaseDoorProperties)
      {
        // This is a door - parent is also a door!
        BaseDoorProperties props = (BaseDoorProperties)aecProps;
        // Outside door settings are used when either wall side is outside, and inside settings
        // only when neither side is.
        AcpExtendedDoorData extProps = (isOutsideRight || isOutsideLeft) ? importData.ExtendedData.DoorOutside : importData.ExtendedData.DoorInside;
        // A rebated frame gets a rabbet depth equal to the full wall thickness.
        if (extProps.FrameType == Openings.DoorFrameType.Rebetted && parent.OpeningProps != null)
          parent.OpeningProps.RabbetDepth = parentWall.Thickness;
        props.ObjectFile = extProps.ObjectFile;
        props.DoorOverlap = extProps.DoorOverlap;
        props.DoorRebate = extProps.DoorRebate;
        props.FrameType = extProps.FrameType;
        props.FrameWidth = extProps.FrameWidth;
        props.FrameDepth = extProps.FrameDepth;
        props.RevealDepth = extProps.RevealDepth;
        AECMaterial frameMaterial = props.FrameMaterial as AECMaterial;
        // The frame material's visualization index is saved before CopyValuesFrom and restored
        // after CloneVisuMaterial, so the material keeps its own index whatever the copy and the
        // clone do to it.
        int visuMaterialIndex = frameMaterial.VisuMaterialIndex;
        frameMaterial.CopyValuesFrom(extProps.FrameMaterial);
        frameMaterial.CloneVisuMaterial();
        frameMaterial.SetVisuMaterialIndex(visuMaterialIndex);
        // Texture transform
        props.FrameTexTransform.CopyValuesFrom(extProps.FrameTexTransform);
        // The door branch ends with FireAppliedData and the window branch with
        // ConstructSolidGeometry; both run inside the open update.
        parent.FireAppliedData(null);
      }
      else
      {
        // This is an opening object - parent is a window!
        parent.ConstructSolidGeometry();
      }

      // End update transaction
      parent.FinalizeUpdate(oldOTS);
    }

    #endregion //General methods
  }

  /// <summary>
  /// Single crease of an imported roof section: height, pitch in radians and overhang, copied
  /// one-to-one onto Roof.RoofCrease by RoofDefinition.ApplyDataToRoofProps.
  /// </summary>
  internal class RoofCrease2 : System.ICloneable
  {
    #region Variables

    private double _height;
    private double _pitch;
    private double _overhang;

    #endregion //Variables

    #region Constructors

    public RoofCrease2()
      : base()
    {
      _height = 0.0;
      // Defaults: height 0, a 45° pitch stored as π/4 radians, and an overhang of 0.5.
      _pitch = Util.DegreesToRadians(45.0);
      _overhang = 0.5;
    }

    /// <summary>
    /// Clone constructor.
    /// </summary>
    public RoofCrease2(RoofCrease2 source)
      : base()
    {
      _height = source._height;
      _pitch = source._pitch;
      _overhang = source._overhang;
    }

    /// <summary>
    /// Creates a copy of this object and its children.
    /// </summary>
    /// <returns>The new object.</returns>
    public virtual object Clone()
    {
      return new RoofCrease2(this);
    }

    #endregion //Constructors
    #region Properties

    public double Height
    {
      get { return _height; }
      set { _height = value; }
    }
    public double Pitch
    {
      get { return _pitch; }
      set { _pitch = value; }
    }
    public virtual double Overhang
    {
      get { return _overhang; }
      set { _overhang = value; }
    }

    #endregion //Properties
  }

  /// <summary>
  /// Imported roof style: an ordered list of sections plus a cladding thickness and a construction
  /// thickness, which default to 0.08 and 0.24. The clone constructor deep-copies each section
  /// through its Clone.
  /// </summary>
  internal class RoofDefinition : System.ICloneable
  {
    #region Variables

    private readonly List<RoofSection2> _sections;
    private double _cladThickness = 0.08;
    private double _constThickness = 0.24;

    #endregion //Variables

    #region Constructors

    public RoofDefinition()
      : base()
    {
      _sections = new List<RoofSection2>(4);
    }

    /// <summary>
    /// Clone constructor.
    /// </summary>
    public RoofDefinition(RoofDefinition source)
      : base()
    {
      _sections = new List<RoofSection2>(source._sections.Count);
      foreach (RoofSection2 section in source._sections)
        _sections.Add((RoofSection2)section.Clone());
      _cladThickness = source._cladThickness;
      _constThickness = source._constThickness;
    }

    /// <summary>
    /// Creates a copy of this object and its children.
    /// </summary>
    /// <returns>The new object.</returns>
    public object Clone()
    {
      return new RoofDefinition(this);
    }

    #endregion //Constructors
    #region Properties

    public List<RoofSection2> Sections
    {
      get { return _sections; }
    }

    public double CladdingThickness
    {
      get { return _cladThickness; }
      set { _cladThickness = value; }
    }

    public double ConstructionThickness
    {
      get { return _constThickness; }
      set { _constThickness = value; }
    }

    #endregion //Properties

    #region Private methods

    /// <summary>
    /// Classifies each section by its crease count, using the lowest crease height across all
    /// sections as the reference. Every section needs at least one crease, because the one-crease
    /// branch, which is also the default branch, reads Creases[0].
    /// </summary>
    public void DetermineSectionTypes()
    {
      // These start values make the first crease seen set both limits.
      double baseHeight = double.MaxValue;
      double maxHeight = double.MinValue;
      foreach (RoofSection2 s in _sections)
      {
        foreach (RoofCrease2 c in s.Creases)
        {
          if (c.Height < baseHeight)
            baseHeight = c.Height;
          if (c.Height > maxHeight)
            maxHeight = c.Height;
        }
      }
      foreach (RoofSection2 s in _sections)
      {
        switch (s.Creases.Count)
        {
          // One crease, and any count above three, are judged by the first crease. A pitch near
          // π/2 gives FlatDummy; otherwise a height more than 0.8 above the roof's lowest crease
          // gives HigherShelf (with a base of 0.0, a height of 1.0 gives HigherShelf and 0.5 gives
          // StandardFlat); anything else gives StandardFlat.
          case 1:
          default:
          {
            if (Util.NearEqual(s.Creases[0].Pitch, Math.PI / 2.0))
              s.Type = Roof.RoofSectionType.FlatDummy;
            else if (s.Creases[0].Height > (baseHeight + 0.8))
              s.Type = Roof.RoofSectionType.HigherShelf;
            else
              s.Type = Roof.RoofSectionType.StandardFlat;
            break;
          }
          // With two creases only the second pitch decides: near π/2 gives VertFirstCrease,
          // otherwise Pitched.
          case 2:
          {
            if (Util.NearEqual(s.Creases[1].Pitch, Math.PI / 2.0))
              s.Type = Roof.RoofSectionType.VertFirstCrease;
            else
              s.Type = Roof.RoofSectionType.Pitched;
            break;
          }
          // Three creases always mean a mansard section.
          case 3:
          {
            s.Type = Roof.RoofSectionType.Mansard;
            break;
          }
        }
      }
    }

    #endregion //Private methods
    #region General methods

    /// <summary>
    /// Copies each section's type and each crease's height, pitch and overhang by position.
    /// roofProps must already have at least as many sections as this definition, and each section
    /// at least as many creases, because both are indexed directly; entries beyond those counts are
    /// left unchanged.
    /// </summary>
    public void ApplyDataToRoofProps(Roof.RoofStyleBaseProperties roofProps)
    {
      for (int n = 0; n < _sections.Count; n++)
      {
        Roof.RoofSection roofSec = roofProps.RoofSections[n];
        RoofSection2 acpSec = _sections[n];
        roofSec.Type = acpSec.Type;
        for (int i = 0; i < acpSec.Creases.Count; i++)
        {
          Roof.RoofCrease roofCrease = roofSec.RoofCreases[i];
          RoofCrease2 acpCrease = acpSec.Creases[i];
          roofCrease.Height = acpCrease.Height;
          roofCrease.Pitch = acpCrease.Pitch;
          roofCrease.Overhang = acpCrease.Overhang;
        }
      }
    }

    #endregion //General methods
  }

  /// <summary>
  /// Imported roof section: its creases in order and its type, which stays StandardFlat until
  /// DetermineSectionTypes runs. The clone constructor deep-copies the creases through Clone.
  /// </summary>
  internal class RoofSection2 : System.ICloneable
  {
    #region Variables

    private Roof.RoofSectionType _type;
    private readonly List<RoofCrease2> _creases;
    private RoofDefinition _parent;
    /// <summary>
    /// Backs Overhang, with a default of 0.5; ApplyDataToRoofProps takes its overhangs from the
    /// creases instead.
    /// </summary>
    private double _edgeLength = 0.5;

    #endregion //Variables

    #region Constructors

    public RoofSection2()
      : base()
    {
      _type = Roof.RoofSectionType.StandardFlat;
      _creases = new List<RoofCrease2>(1);
    }

    /// <summary>
    /// Clone constructor.
    /// </summary>
    public RoofSection2(RoofSection2 source)
      : base()
    {
      _type = source._type;
      _creases = new List<RoofCrease2>();
      foreach (RoofCrease2 crease in source._creases)
        _creases.Add((RoofCrease2)crease.Clone());
    }

    /// <summary>
    /// Creates a copy of this object and its children.
    /// </summary>
    /// <returns>The new object.</returns>
    public virtual object Clone()
    {
      return new RoofSection2(this);
    }

    #endregion //Constructors
    #region Properties

    public Roof.RoofSectionType Type
    {
      get { return _type; }
      set { _type = value; }
    }

    public List<RoofCrease2> Creases
    {
      get { return _creases; }
    }

    public double Overhang
    {
      get { return _edgeLength; }
      set { _edgeLength = value; }
    }

    public RoofDefinition Parent
    {
      get { return _parent; }
      set { _parent = value; }
    }

    #endregion //Properties
  }

  #endregion
  #endregion //Evaluation routine data

  #region General ACP structures

  /// <summary>
  /// Class representing a texture file reference.
  /// </summary>
  internal class TextureFile : System.ICloneable, IReplaceableItem
  {
    #region Variables

    /// <summary>Represents the ID of the texture.</summary>
    private readonly int _id;
    /// <summary>Represents the name of the texture file.</summary>
    private string _fileName;
    /// <summary>Indicates, whether the file exists or not.</summary>
    private bool _fileExists;
    /// <summary>
    /// Loaded texture, null until LoadTexture runs; the clone constructor copies the reference, so
    /// clones share it.
    /// </summary>
    private ITexture _texture;

    #endregion //Variables

    #region Constructors

    public TextureFile(int id, string fileName)
    {
      _id = id;

      // Uses the same '>' handling as MeshObjectRef: the part after the first '>' goes behind
      // RelativePathAsteriskChar and a backslash.
      int fileNameStart = fileName.IndexOf('>');
      if (fileNameStart >= 0)
      {
        // Get the substring after the '>' character
        fileNameStart++;
        _fileName = CyUtil.GlobalConfig.RelativePathAsteriskChar +
          @"\" + fileName.Substring(fileNameStart, fileName.Length - fileNameStart);
      }
      else
      {
        _fileName = fileName;
      }
    }

    /// <summary>
    /// Clone constructor.
    /// </summary>
    public TextureFile(TextureFile source)
    {
      _id = source._id;
      _fileName = source._fileName;
      _fileExists = source._fileExists;
      _texture = source._texture;
    }
    /// <summary>
    /// Creates a copy of this object and its children.
    /// </summary>
    /// <returns>The new object.</returns>
    public object Clone()
    {
      return new TextureFile(this);
    }

    #endregion //Constructors

    #region Interface implementation

    public string Text
    {
      get { return _fileName; }
    }

    public bool IsMissing
    {
      get { return !_fileExists; }
    }

    /// <summary>
    /// Lets the user pick a replacement texture file, and returns false at once when no texture
    /// registry exists. The dialog starts on the current file when it resolves to an existing
    /// absolute path. On OK the new name is stored relative to the registry's default paths when a
    /// relative form exists, or else as the chosen absolute path. Returns true only on OK;
    /// IsMissing keeps its old value until CheckExistence runs again.
    /// </summary>
    public bool ReplaceItem(object parent, int index)
    {
      CyUtil.IO.IORegister registry = CyUtil.IO.IOManager.IORegistry[CyUtil.IO.CyFileType.TEXTURE];
      if (registry == null)
        return false;
      CyGUI.CyOpenFileDialog dialog = new CyGUI.CyOpenFileDialog(CyUtil.IO.CyFileType.TEXTURE);
      string tex = registry.DefaultPaths.GetAbsolutePath(_fileName);
      if (!String.IsNullOrEmpty(tex) && System.IO.File.Exists(tex))
        dialog.InitialFile = tex;
      if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog(CyCore.Application.MDIWindow))
      {
        string relPath = registry.DefaultPaths.GetRelativePath(dialog.ChosenFile);
        _fileName = relPath != null ? relPath : dialog.ChosenFile;
        return true;
      }
      return false;
    }

    #endregion //Interface implementation

    #region Properties

    public int ID
    {
      get { return _id; }
    }

    public string FileName
    {
      get { return _fileName; }
      set { _fileName = value; }
    }

    public bool FileExists
    {
      get { return _fileExists; }
    }

    public ITexture Texture
    {
      get { return _texture; }
    }

    #endregion //Properties

    #region General methods

    /// <summary>
    /// Sets FileExists by first clearing it, then resolving a relative name against the
    /// application's texture paths and testing the result on disk; an empty or null resolved path
    /// leaves it false.
    /// </summary>
    public void CheckExistence()
    {
      _fileExists = false;
      string absFileName = _fileName;
      if (CyUtil.IO.PathListItem.IsRelativePath(_fileName))
        absFileName = CyCore.Application.Settings.Path.TexturePaths.GetAbsolutePath(_fileName);
      if (!String.IsNullOrEmpty(absFileName))
        _fileExists = System.IO.File.Exists(absFileName);
    }

    /// <summary>
    /// Resolves the file name the same way as CheckExistence and loads it through SceneManager. An
    /// already loaded texture is only logged at debug level and is then replaced by the new load.
    /// </summary>
    public void LoadTexture()
    {
      if (_texture != null)
        CyUtil.Logging.Log(this, "LoadTexture", "Texture already loaded!", CyUtil.LoggingType.DEBUGGING);
      string absFile = _fileName;
      if (CyUtil.IO.PathListItem.IsRelativePath(_fileName))
        absFile = CyCore.Application.Settings.Path.TexturePaths.GetAbsolutePath(_fileName);
      _texture = SceneManager.LoadTexture(absFile);
    }

    #endregion //General methods
  }

  /// <summary>
  /// Class representing the whole ACP file.
  /// </summary>
  internal class ProjectInfo : InfoNode
  {
    #region Variables

    private PreviewInfo _preview;
    /// <summary>
    /// Origin and north position are readonly references whose values ReadFromFile overwrites in
    /// place, so a reference taken earlier from Origin or NorthPos sees the values that were read.
    /// </summary>
    private readonly Vector3 _origin;
    private double _scale;
    private readonly Vector2 _northAngle;
    private double _northBearing;

    #endregion //Variables

    #region Constructors

    /// <summary>
    /// Creates a new <see cref="ProjectInfo"/> instance.
    /// </summary>
    public ProjectInfo(string name)
      : base(null, name, false)
    {
      // These defaults remain when the chunks are absent: no preview, a zero origin, scale 50 and
      // zero north values.
      _preview = null;
      _origin = new Vector3();
      _scale = 50.0;
      _northAngle = new Vector2();
      _northBearing = 0.0;
    }

    /// <summary>
    /// Clone constructor.
    /// </summary>
    public ProjectInfo(ProjectInfo source)
      : base(source)
    {
      _preview = source._preview;
      _origin = (Vector3)source._origin.Clone();
      _scale = source._scale;
      _northAngle = (Vector2)source._northAngle.Clone();
      _northBearing = source._northBearing;
    }
    /// <summary>
    /// Creates a copy of this object and its children.
    /// </summary>
    /// <returns>The new object.</returns>
    public override object Clone()
    {
      return new ProjectInfo(this);
    }

    #endregion //Constructors

    #region Properties

    public PreviewInfo PreviewInfo
    {
      get { return _preview; }
    }

    public Vector3 Origin
    {
      get { return _origin; }
    }

    public double Scale
    {
      get { return _scale; }
    }

    public Vector2 NorthPos
    {
      get { return _northAngle; }
    }

    public double NorthAngle
    {
      get { return _northBearing; }
    }

    /// <summary>
    /// Sums the story counts of the BuildingInfo children that are chosen; other children and
    /// unchosen levels add nothing, so an empty project gives 0.
    /// </summary>
    public int StoryCount
    {
      get
      {
        int res = 0;
        foreach (InfoNode item in Children)
        {
          BuildingInfo level = item as BuildingInfo;
          if (level != null && level.Chosen)
            res += level.StoryCount;
        }
        return res;
      }
    }

    /// <summary>
    /// Same pattern as StoryCount, summing the wall counts of the chosen levels.
    /// </summary>
    public int WallCount
    {
      get
      {
        int res = 0;
        foreach (InfoNode item in Children)
        {
          BuildingInfo level = item as BuildingInfo;
          if (level != null && level.Chosen)
            res += level.WallCount;
        }
        return res;
      }
    }

    #endregion //Properties

    #region General methods

    /// <summary>
    /// Fills the preview, the level tree, the origin, the scale and the north data from separate
    /// chunks, each closed in a finally block. The preview chunk is optional. A missing level chunk
    /// ends the method before origin, scale and north are read, and a missing project chunk also
    /// skips the compass, leaving the constructor defaults.
    /// </summary>
    public void ReadFromFile(ProjectImporter acpFile, string file, string defaultName)
    {
      // Read the preview information
      AcpChunk previewChunk = acpFile.LocateChunk(0x390001u);
      if (previewChunk != null)
      {
        System.IO.BinaryReader previewStream = previewChunk.OpenRead();
        try
        {
          _preview = AcpChunkFile.ReadPreviewInfo(previewStream, defaultName);
        }
        finally
        {
          previewChunk.Close();
        }
      }

      // Read levels
      AcpChunk levelChunk = acpFile.LocateChunk(0x1C0000u);
      if (levelChunk == null)
        return;
      System.IO.BinaryReader levelStream = levelChunk.OpenRead();
      try
      {
        // The level chunk is read as follows: the count at offset 0x08, four skipped bytes, then a
        // skipped table of count four-byte entries, then the level records.
        levelStream.BaseStream.Position = 0x08;
        int count = levelStream.ReadInt32();
        levelStream.BaseStream.Position += 4;
        levelStream.BaseStream.Position += (count * 4);
        for (int n = 0; n < count; n++)
        {
          // Each record starts with a header whose first int is the header's own length, followed
          // by a name length and a rest length. The name follows the header, and the next record
          // starts after the name and the rest: lenBuffer 16, lenName 32 and lenRest 8 put the
          // next record at start + 56.
          long start = levelStream.BaseStream.Position;
          int lenBuffer = levelStream.ReadInt32();
          levelStream.BaseStream.Position += 4;
          int lenName = levelStream.ReadInt32();
          int lenRest = levelStream.ReadInt32();
          levelStream.BaseStream.Position = start + lenBuffer;
          string name = AcpChunkFile.ReadTrimmedString(levelStream, lenName);
          levelStream.BaseStream.Position += lenRest;
          levelStream.BaseStream.Position = start + lenBuffer + lenName + lenRest;
          BuildingInfo level = new BuildingInfo(this, name);

          // Enumerate stories
          Children.Add(level);
          // The stories of level n sit in the chunk at 0x40000 + n × 0x10, e.g. 0x40020 for n = 2;
          // each sub-chunk gives one StoryEntry.
          AcpChunk storyIDsChunk = acpFile.LocateChunk(0x40000u + (uint)(n * 0x10));
          if (storyIDsChunk != null && storyIDsChunk.SubChunks != null)
          {
            foreach (AcpChunk subStory in storyIDsChunk.SubChunks)
            {
              System.IO.BinaryReader story = subStory.OpenRead();
              try
              {
                // The first int is a size. The story name is a 32-byte field at 0x1A8, and the
                // wall count is the int at that size plus 8.
                int chunkSize = story.ReadInt32();
                story.BaseStream.Position = 0x1A8;
                string storyName = AcpChunkFile.ReadTrimmedString(story, 32);
                story.BaseStream.Position = chunkSize + 0x08;
                int wallCount = story.ReadInt32();
                StoryEntry storyEntry = new StoryEntry(level, storyName);
                storyEntry.WallCount = wallCount;
                level.Children.Add(storyEntry);
              }
              finally
              {
                subStory.Close();
              }
            }
          }
        }
      }
      finally
      {
        levelChunk.Close();
      }

      // Read some more information
      AcpChunk projectChunk = acpFile.LocateChunk(0x10000u);
      if (projectChunk == null)
        return;
      System.IO.BinaryReader projectStream = projectChunk.OpenRead();
      try
      {
        // The origin vector starts at 0x05 + 0x18 = 0x1D and is stored negated; the two bytes
        // after it select the scale.
        projectStream.BaseStream.Position = 0x05;
        projectStream.BaseStream.Position += 0x18;
        _origin.CopyValuesFrom(- AcpChunkFile.ReadVector3(projectStream));
        byte scaleGUIStyle = projectStream.ReadByte();
        byte scaleOther = projectStream.ReadByte();
        // Styles 0, 1 and 2 map to 20, 50 and 100, and style 3 takes the second byte, rounded; any
        // other style keeps the previous scale.
        if (scaleGUIStyle == 0)
          _scale = 20.0;
        else if (scaleGUIStyle == 1)
          _scale = 50.0;
        else if (scaleGUIStyle == 2)
          _scale = 100.0;
        else if (scaleGUIStyle == 3)
          _scale = Util.Round((int)scaleOther);
      }
      finally
      {
        projectChunk.Close();
      }

      AcpChunk compassChunk = acpFile.LocateChunk(0x180000u);
      if (compassChunk == null)
        return;
      System.IO.BinaryReader compassStream = compassChunk.OpenRead();
      try
      {
        // The north data is read only when the first int is at least 0x24. In either case twelve
        // bytes after that int are skipped, and four more are skipped before the north vector.
        int enabled = compassStream.ReadInt32();
        compassStream.BaseStream.Position += 4;
        compassStream.BaseStream.Position += 0x08;
        if (enabled >= 0x24)
        {
          compassStream.BaseStream.Position += 0x04;
          _northAngle.CopyValuesFrom(AcpChunkFile.ReadVector2(compassStream));
          // The bearing is read as a single-precision float and passed through Util.Round.
          _northBearing = Util.Round(compassStream.ReadSingle());
          compassStream.BaseStream.Position += 0x04;
        }
      }
      finally
      {
        compassChunk.Close();
      }
    }

    #endregion //General methods
  }

  /// <summary>
  /// Class representing a story of a building level.
  /// </summary>
  internal class StoryEntry : InfoNode
  {
    #region Variables

    /// <summary>
    /// Represents the number of walls in this story.
    /// </summary>
    private int _wallCount;

    /// <summary>
    /// Represents the ID of the corresponding BStory object.
    /// </summary>
    private int _storyID = -1;

    /// <summary>
    /// Represents the reference to the corresponding BStory object.
    /// </summary>
    private BStory _storyRef;

    #endregion //Variables

    #region Constructors

    /// <summary>
    /// Creates a new StoryEntry instance.
    /// </summary>
    /// <param name="parent">The parent building level.</param>
    /// <param name="name">The name of the story.</param>
    public StoryEntry(BuildingInfo parent, string name)
      : base(parent, name, true)
    {
      _wallCount = 0;
    }

    /// <summary>
    /// Clone constructor.
    /// </summary>
    public StoryEntry(StoryEntry source)
      : base(source)
    {
      _wallCount = source._wallCount;
      _storyID = source._storyID;
      _storyRef = source._storyRef;
    }
    /// <summary>
    /// Creates a copy of this object and its children.
    /// </summary>
    /// <returns>The new object.</returns>
    public override object Clone()
    {
      return new StoryEntry(this);
    }

    #endregion //Constructors

    #region Properties

    public int WallCount
    {
      get { return _wallCount; }
      set { _wallCount = value; }
    }

    /// <summary>
    /// Represents the ID of the corresponding BStory object.
    /// </summary>
    public int StoryID
    {
      get { return _storyID; }
      set { _storyID = value; }
    }

    /// <summary>
    /// Represents the reference to the corresponding BStory object.
    /// </summary>
    public BStory StoryRef
    {
      get { return _storyRef; }
      set { _storyRef = value; }
    }

    #endregion //Properties
  }

  #endregion
}
