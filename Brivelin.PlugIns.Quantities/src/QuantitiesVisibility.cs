/*
 * Describes one entry of a quantities output: the base object type and sub type it measures, the
 * group it belongs to, whether it is visible, which quantity (length, area or volume) it yields,
 * and in which kinds of view it is drawn. Subclasses supply Params, which the visualizer passes
 * unchanged to the provider calls, and Clone. Serialization writes named fields. Reading
 * DataVersion and DrawingFlags depends on the loading context: older document files do not get
 * them and are given all three views instead. Equality and hashing use only the base type, the sub
 * type index and the visible flag.
 */
using System;
using System.Drawing.Drawing2D;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Serialization;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Serialization;

namespace Brivelin.PlugIns.Quantities
{
  /// <summary>
  /// The QuantitiesVisibility class takes information about a BaseObject type and its subtype (if any), the group it belongs to and its visibility as a boolean.
  /// One or more QuantitiesVisibility object may appear in a ObjectProperty of OwnerType BQuantitiesVisualizer.
  /// </summary>
  [Serializable()]
  public abstract class QuantitiesVisibility : ICloneable, System.Runtime.Serialization.ISerializable
  {
    /// <summary>
    /// The values are bit flags and combine freely: for example 5 means top views and 3D views, and
    /// the constructors default to 7, which is all three.
    /// </summary>
    [Flags]
    public enum DrawingFlags
    {
      None = 0,
      DrawInTopViews = 1,
      DrawInSections = 2,
      DrawIn3DViews = 4
    }

    // level of an element that a visibility measures (sub type index)
    public enum LevelType
    {
      Element,
      Plane
    }

    // group of a visibility's node (group ID)
    public enum LevelSubType
    {
      None,
      Rooms
    }

    #region data members

    // serialization versiona
    private const int serializationVersion = 1;

    // BaseObject type, for which the visibility will be applied
    private System.Type baseObjectType;

    // sub type index
    private int subTypeIndex;

    // the common subtype name as derived from registration
    protected string subTypeName;

    // ID of group the BaseObjectType or its subtype respectively belongs to
    private int groupID;

    // flag indicates whether BaseObjectType or its subtype is shown or not
    private bool visible;

    // quantities type
    private QuantitiesType quantitiesType;

    // data version
    private int dataVersion;

    // do these quantities draw in various views?
    protected DrawingFlags drawingFlags;

    // objects which shall be rendered transparent
    protected TypeList objectsToBeTransparent = new TypeList();

    // objects which shall be invisible
    protected TypeList objectsToBeInvisible = new TypeList();
    #endregion

    /// <summary>
    /// Handed as is to GetLengthResult, GetAreaResult and GetVolumeResult, so each subclass decides
    /// which parameters the providers see.
    /// </summary>
    public abstract object[] Params { get; }
    /// <summary>
    /// Con sets Visible to false by default.
    /// </summary>
    public QuantitiesVisibility(System.Type baseObjectType,
                              int subTypeIndex,
                              int groupID, QuantitiesType quantitiesType)
    {
      this.baseObjectType = baseObjectType;
      this.subTypeIndex = subTypeIndex;
      this.groupID = groupID;
      // A new visibility starts hidden, so it draws nothing until Visible is set.
      this.visible = false;
      this.quantitiesType = quantitiesType;
      dataVersion = serializationVersion;
      drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawInSections | DrawingFlags.DrawIn3DViews;
    }

    /// <summary>
    /// Con for visibilities whose sub type is a quantities type.
    /// </summary>
    public QuantitiesVisibility(System.Type baseObjectType,
                              QuantitiesType subType,
                              int groupID, QuantitiesType quantitiesType)
      : this(baseObjectType, (int)subType, groupID, quantitiesType)
    {
    }

    /// <summary>
    /// This copy-Con copies the field values of source into this QuantitiesVisibility instance.
    /// </summary>
    public QuantitiesVisibility(QuantitiesVisibility source)
    {
      // check params
      if (source == null)
        throw new BaseArgumentNullException("source");

      // set fields
      this.baseObjectType = source.baseObjectType;
      // The two TypeLists are not copied; the copy keeps its own new, empty lists.
      this.subTypeIndex = source.subTypeIndex;
      this.subTypeName = source.subTypeName;
      this.groupID = source.groupID;
      this.visible = source.visible;
      this.quantitiesType = source.quantitiesType;
      this.dataVersion = source.dataVersion;
      this.drawingFlags = source.drawingFlags;
    }

    // serialization-Con
    protected QuantitiesVisibility
      (System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context)
    {
      // get BaseObject type
      string objStr = info.GetString("BaseObjectType");
      // The stored type description is resolved with Type.GetType, which returns null when the
      // type cannot be found.
      baseObjectType = Type.GetType(objStr);

      // get SubTypeIndex 
      subTypeIndex = info.GetInt32("SubTypeIndex");

      // get SubTypeName
      subTypeName = info.GetString("SubTypeName");

      // get GroupID 
      groupID = info.GetInt32("GroupID");

      // get Visible flag 
      visible = info.GetBoolean("Visible");

      // get Quantities Type
      quantitiesType = (QuantitiesType)info.GetValue("QuantitiesType", typeof(QuantitiesType));

      // check for explicit QUAFOIL serialization
      SerializationContext loadContext = context.Context as SerializationContext;
      // DataVersion and DrawingFlags are read unless a DocumentLoader is loading a file older than
      // 0.2: for example a 1.0 file reads them, while a 0.1 file gets all three views and keeps
      // dataVersion at 0.
      if (loadContext == null ||
        !(loadContext.CurrentLoader is DocumentLoader) ||
        loadContext.FileVersionHigh > 0 ||
        loadContext.FileVersionLow >= 2)
      {
        // get data version
        dataVersion = info.GetInt32("DataVersion");

        // get Do ftures draw visibility
        drawingFlags = (DrawingFlags)info.GetValue("DrawingFlags", typeof(DrawingFlags));
      }
      else
      {
        drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawInSections | DrawingFlags.DrawIn3DViews;
      }
    }

    #region properties

    public System.Type BaseObjectType
    {
      get
      {
        return baseObjectType;
      }
    }

    public string BaseObjectName
    {
      get
      {
        return Brivelin.CyCore.Application.GetRegisteredBaseObjectName(baseObjectType);
      }
    }

    public int SubTypeIndex
    {
      get
      {
        return subTypeIndex;
      }
    }

    public string SubTypeName
    {
      get
      {
        return subTypeName;
      }
    }

    public int GroupID
    {
      get
      {
        return groupID;
      }
    }

    /// <summary>
    /// Returns the same value as GroupID.
    /// </summary>
    public int GroupIndex {
      get {
        return groupID;
      }
    }

    public bool Visible
    {
      get
      {
        return visible;
      }
      set
      {
        visible = value;
      }
    }

    public QuantitiesType QuantitiesType
    {
      get
      {
        return quantitiesType;
      }
    }

    /// <summary>
    /// Joins the type's text with the sub type index, for example "SomeType:3".
    /// </summary>
    public string VisibilityID
    {
      get
      {
        return String.Format("{0}:{1}", this.baseObjectType, this.subTypeIndex);
      }
    }

    #region additional public properties

    public TypeList ObjectsToBeTransparent
    {
      get
      {
        return objectsToBeTransparent;
      }
    }
    public TypeList ObjectsToBeInvisible
    {
      get
      {
        return objectsToBeInvisible;
      }
    }

    public DrawingFlags DrawFlags
    {
      get {
        return drawingFlags;
      }
    }
    #endregion

    #region protected properties

    protected int DataVersion
    {
      get
      {
        return dataVersion;
      }
      // The version never goes down: with a current value of 2, setting 1 keeps 2.
      set
      {
        // new version is either previous version or given value, whatever is higher.
        dataVersion = Brivelin.CyMath.Util.Max(dataVersion, value);
      }
    }
    #endregion
    #endregion

    #region ISerializable implementation

    /// <summary>
    /// Method required by ISerializable interface to store object data.
    /// </summary>
    public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                                      System.Runtime.Serialization.StreamingContext context)
    {
      // setting of dataversion adjusts version field
      DataVersion = serializationVersion;

      // store BaseObject type first: we need to register us so that deserialization can find right rep
      info.AddValue("BaseObjectType", Brivelin.CyUtil.Serialization.Util.GetSmartTypeDescription(this.baseObjectType));

      // store SubTypeIndex 
      info.AddValue("SubTypeIndex", this.subTypeIndex);

      // store SubTypeName
      info.AddValue("SubTypeName", this.subTypeName);

      // store GroupID 
      info.AddValue("GroupID", this.groupID);

      // store Visible flag 
      info.AddValue("Visible", this.visible);

      // store Quantitiesype
      info.AddValue("QuantitiesType", this.quantitiesType);

      // store data version
      info.AddValue("DataVersion", this.dataVersion);

      // store draw flags
      info.AddValue("DrawingFlags", this.drawingFlags);
    }
    #endregion

    #region abstract methods
    // .NET IClonable requires Clone method to return newly created object
    public abstract object Clone();
    #endregion

    #region operator overloads
    /// <summary>
    /// Only the base type, the sub type index and the visible flag are compared, so two entries
    /// that differ only in group, quantity type or draw flags are equal, and a hidden and a visible
    /// entry are not.
    /// </summary>
    public override bool Equals(object obj)
    {
      // trivial rejection: null
      if (obj == null)
        return false;

      QuantitiesVisibility castObj = obj as QuantitiesVisibility;

      return (castObj != null &&
        // fields that identify a QuantitiesVisibility
        this.baseObjectType == castObj.baseObjectType &&
        this.subTypeIndex == castObj.subTypeIndex &&
        this.visible == castObj.visible);
    }


    /// <summary>
    /// Uses the same three fields as Equals, so equal objects give equal hash codes.
    /// </summary>
    public override int GetHashCode()
    {
      // a QuantitiesVisibility is identified by BaseObjectType, SubTypeIndex and its visibility state
      return this.baseObjectType.GetHashCode() ^
             this.subTypeIndex.GetHashCode() ^
             this.visible.GetHashCode();
    }

    /// <summary>
    /// Shows the registered object name with the sub type name in brackets.
    /// </summary>
    public override string ToString()
    {
      // suitable for output in UI
      return String.Format("{0} ({1})", this.BaseObjectName, this.subTypeName);
    }

    /// <summary>
    /// Two references to the same object, or two nulls, are equal; a single null is never equal to
    /// an object; every other case uses Equals.
    /// </summary>
    public static bool operator ==(QuantitiesVisibility left, QuantitiesVisibility right)
    {
      if (object.ReferenceEquals(left, right))
        return true;
      if ((object)left == null || (object)right == null)
        return false;

      return left.Equals(right);
    }
    public static bool operator !=(QuantitiesVisibility left, QuantitiesVisibility right)
    {
      return !(left == right);
    }

    #endregion
  }
}
