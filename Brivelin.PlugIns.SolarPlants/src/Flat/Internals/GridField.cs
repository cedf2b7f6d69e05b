/*
 * Holds the per-cell and per-node state of a layout grid as small value types. GridField carries
 * input flags, result flags and the system, module and position a cell belongs to. GridIndex
 * addresses a cell by two integers, and GridNode carries tray and profile result flags. A field
 * counts as assignable while PlaceModule is set and no definition index is stored; once one is
 * stored, GetDisplayText switches from a running module count to a system label. Serialization
 * keeps only the input flags of fields and nothing of nodes, so results and indices must be
 * computed again after loading.
 */
using Brivelin.CyMath.Geo2D;
using Brivelin.CyUtil;
using Brivelin.PlugIns.SolarPlants.Resources;
using System;
using System.Runtime.Serialization;

namespace Brivelin.PlugIns.SolarPlants.Flat.Internals
{
   /// <summary>
   /// As a struct, a GridField read through a property or a list indexer is a copy, and setting
   /// properties on it changes only that copy. The explicit constructors start with -1 sentinels,
   /// but default(GridField) holds zeros, which SystemIndex reads as an assigned system at set 0,
   /// definition 0, module 0.
   /// </summary>
   [Serializable()]
   public struct GridField : IEquatable<GridField>, ISerializable
   {
      #region Fields
      /// <summary>
      /// Input flags; the only member the deserializing constructor reads back.
      /// </summary>
      private GridFieldFlags props;
      /// <summary>
      /// Result flags; cleared by ClearResult and set to None on deserialization.
      /// </summary>
      private GridFieldResultFlags result;
      /// <summary>
      /// (-1, -1) means no system; the sign combinations of its two parts decide which branch
      /// GetDisplayText takes.
      /// </summary>
      private SystemIndex systemIndex;
      private int moduleIndex; // index of module within system, -1 if no module in this field
      /// <summary>
      /// -1 when unset; it takes no part in Equals or GetHashCode.
      /// </summary>
      private int positionNumber;
      #endregion // Fields
      #region Constructors
      /// <summary>
      /// Starts with no system, module or position, so only the given flags carry meaning until
      /// indices are filled in.
      /// </summary>
      public GridField(GridFieldFlags propFlags, GridFieldResultFlags resultFlags) { props = propFlags; result = resultFlags; systemIndex = new SystemIndex(-1, -1); moduleIndex = -1; positionNumber = -1; }
      public GridField(GridField src) { props = src.props; result = src.result; systemIndex = src.systemIndex; moduleIndex = src.moduleIndex; positionNumber = src.positionNumber; }
      #endregion // Constructors
      #region Serialization
      /// <summary>
      /// Rebuilds the field with result None and every index at -1, the same starting state as the
      /// flags constructor.
      /// </summary>
      public GridField(SerializationInfo info, StreamingContext context)
      {
         props = (GridFieldFlags)info.GetInt32("props");
         result = GridFieldResultFlags.None; systemIndex = new SystemIndex(-1, -1); moduleIndex = -1;
         positionNumber = -1;
      }
      // We make a custom serialization as we don't want any evildoer add a random systemIndex that might fool
      // the Update() method and the Validate() method later on. They need to be up to date.
      public void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         info.AddValue("systemIndex", systemIndex);
         info.AddValue("props", (int)props);
      }
      #endregion // Serialization
      #region Equals
      /// <summary>
      /// positionNumber is left out, so two fields that differ only in position number compare
      /// equal.
      /// </summary>
      public bool Equals(GridField other) { return props == other.props && result == other.result && systemIndex == other.systemIndex && moduleIndex == other.moduleIndex; }
      public static bool operator ==(GridField field1, GridField field2) { return field1.Equals(field2); }
      public static bool operator !=(GridField field1, GridField field2) { return !(field1 == field2); }
      public override bool Equals(object obj) { return obj is GridField && this.Equals((GridField)obj); }
      #endregion // Equals
      #region GetHashCode
      /// <summary>
      /// XOR of the same four members Equals compares, so equal fields always get equal hashes.
      /// </summary>
      public override int GetHashCode() { return props.GetHashCode() ^ result.GetHashCode() ^ systemIndex.GetHashCode() ^ moduleIndex.GetHashCode(); }
      #endregion // GetHashCode
      #region ToString
      /// <summary>
      /// Prints the system as set-definition.module, so a field without a system shows "-1--1.-1"
      /// after the flags.
      /// </summary>
      public override string ToString() { return string.Format("GridField ({0}, {1}), {2}-{3}.{4}", props, result, systemIndex.SystemSetIndex, systemIndex.SystemDefinitionIndex, moduleIndex); }
      #endregion // ToString
      #region AccessPropertyFields
      public SystemIndex SystemIndex { get { return systemIndex; } set { systemIndex = value; } }
      public int ModuleIndex { get { return moduleIndex; } set { moduleIndex = value; } }
      public int PositionNumber { get { return positionNumber; } set { positionNumber = value; } }
      #endregion // AccessPropertyFields
      #region AccessFlagFields
      /// <summary>
      /// Each flag setter copies the flags to an int, sets or clears only its own bit through
      /// FlagSet and casts back, leaving the other bits as they were; the getter is true only when
      /// that bit is set.
      /// </summary>
      public bool IgnoreField { get { return FlagSet.AllFlagsSet(props, GridFieldFlags.IgnoreField); } set { int tmp = (int)props; if (value) FlagSet.SetFlag(ref tmp, (int)GridFieldFlags.IgnoreField); else FlagSet.RemoveFlag(ref tmp, (int)GridFieldFlags.IgnoreField); props = (GridFieldFlags)tmp; } }
      public bool PlaceModule { get { return FlagSet.AllFlagsSet(result, GridFieldResultFlags.PlaceModule); } set { int tmp = (int)result; if (value) FlagSet.SetFlag(ref tmp, (int)GridFieldResultFlags.PlaceModule); else FlagSet.RemoveFlag(ref tmp, (int)GridFieldResultFlags.PlaceModule); result = (GridFieldResultFlags)tmp; } }
      #endregion // AccessFlagFields
      #region AccessComputedFields
      /// <summary>
      /// The set index is not checked: PlaceModule with SystemIndex (-1, -1) or (5, -1) is
      /// assignable, while any definition index of 0 or more makes it not assignable.
      /// </summary>
      public bool IsAssignable { get { if (!PlaceModule || systemIndex.SystemDefinitionIndex >= 0) return false; return true; } }
      #endregion // AccessComputedFields
      #region PPF
      /// <summary>
      /// Leaves the input flags and all indices as they are.
      /// </summary>
      public void ClearResult() { result = GridFieldResultFlags.None; }
      /// <summary>
      /// Keeps both flag sets, so a field with PlaceModule becomes assignable again after this
      /// call.
      /// </summary>
      public void ClearIndices() { systemIndex = new SystemIndex(-1, -1); moduleIndex = -1; positionNumber = -1; }
      /// <summary>
      /// The two offsets shift the displayed set and definition numbers; each definition index
      /// yields two numbers, odd for west and even otherwise.
      /// </summary>
      public string GetDisplayText(int currentModuleCount, bool west, int sysSetOffset, int sysDefOffset)
      {
         // Example: not assignable, SystemIndex (-1, 2), moduleIndex 4, sysDefOffset 1, west: the
         // system number is (1 + 2) * 2 + 1 = 7 and the module number 5. With SystemIndex (0, 2)
         // and sysSetOffset 3 instead, the set number is 4 and the system number 2 * 2 + 1 = 5,
         // since that branch leaves sysDefOffset out. An assignable field shows the count with at
         // least two digits, 7 as "07". A field without PlaceModule whose definition index is
         // negative ends in "#error#".
         if (IsAssignable)
            return currentModuleCount.ToString("##00");
         else if (systemIndex.IsUnassignedSystem)
            return string.Format(Strings.strTextFormatModuleSystem, (sysDefOffset + systemIndex.SystemDefinitionIndex) * 2 + (west ? 1 : 2), moduleIndex + 1);
         else if (systemIndex.IsAssignedSystem)
            return string.Format(Strings.strTextFormatModuleSystemSet, sysSetOffset + systemIndex.SystemSetIndex + 1, systemIndex.SystemDefinitionIndex * 2 + (west ? 1 : 2), moduleIndex + 1);
         else
            return "#error#";
      }
      #endregion // PPF
   } // class GridField


   /// <summary>
   /// Index0 comes from indexX and Index1 from indexY. Invalidate writes (-1, -1), which IsValid
   /// rejects because it needs both indices at 0 or more; default(GridIndex) is (0, 0) and so
   /// counts as valid.
   /// </summary>
   [Serializable()]
   public struct GridIndex : IEquatable<GridIndex>, ISerializable
   {
      #region Fields
      private int index0;
      private int index1;
      #endregion // Fields
      #region Constructors
      public GridIndex(int indexX, int indexY) { index0 = indexX; index1 = indexY; }
      public GridIndex(GridIndex src) { index0 = src.index0; index1 = src.index1; }
      #endregion // Constructors
      #region Serialization
      public GridIndex(SerializationInfo info, StreamingContext context)
      {
         index0 = info.GetInt32("index0");
         index1 = info.GetInt32("index1");
      }
      public void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         info.AddValue("index0", index0);
         info.AddValue("index1", index1);
      }
      #endregion // Serialization
      #region Equals
      public bool Equals(GridIndex other) { return index0 == other.index0 && index1 == other.index1; }
      public static bool operator ==(GridIndex index1, GridIndex index2) { return index1.Equals(index2); }
      public static bool operator !=(GridIndex index1, GridIndex index2) { return !(index1 == index2); }
      public override bool Equals(object obj) { return obj is GridIndex && this.Equals((GridIndex)obj); }
      #endregion // Equals
      #region GetHashCode
      /// <summary>
      /// XOR of both parts, so equal indices hash equally.
      /// </summary>
      public override int GetHashCode() { return index0.GetHashCode() ^ index1.GetHashCode(); }
      #endregion // GetHashCode
      #region ToString
      public override string ToString() { return string.Format("GridIndex ({0}, {1})", index0, index1); }
      #endregion // ToString
      #region PPF
      public void Set(int indexX, int indexY) { index0 = indexX; index1 = indexY; }
      public void Invalidate() { index0 = -1; index1 = -1; }
      #endregion // PPF
      #region AccessPropertyFields
      public int Index0 { get { return index0; } set { index0 = value; } }
      public int Index1 { get { return index1; } set { index1 = value; } }
      #endregion // AccessPropertyFields
      #region AccessComputedFields
      public bool IsValid { get { return index0 >= 0 && index1 >= 0; } }
      #endregion // AccessComputedFields
   } // class GridIndex


   /// <summary>
   /// Stores only result flags. GetObjectData writes nothing and the deserializing constructor
   /// yields None, so node results last only until they are computed again.
   /// </summary>
   [Serializable()]
   public struct GridNode : IEquatable<GridNode>, ISerializable
   {
      #region Fields
      private GridNodeResultFlags result;
      #endregion // Fields
      #region Constructors
      public GridNode(GridNodeResultFlags resultFlags) { result = resultFlags; }
      public GridNode(GridNode src) { result = src.result; }
      #endregion // Constructors
      #region Serialization
      public GridNode(SerializationInfo info, StreamingContext context)
      {
         result = GridNodeResultFlags.None;
      }
      public void GetObjectData(SerializationInfo info, StreamingContext context) {  }
      #endregion // Serialization
      #region Equals
      public bool Equals(GridNode other) { return result == other.result; }
      public static bool operator ==(GridNode node1, GridNode node2) { return node1.Equals(node2); }
      public static bool operator !=(GridNode node1, GridNode node2) { return !(node1 == node2); }
      public override bool Equals(object obj) { return obj is GridNode && this.Equals((GridNode)obj); }
      #endregion // Equals
      #region GetHashCode
      public override int GetHashCode() { return result.GetHashCode(); }
      #endregion // GetHashCode
      #region ToString
      public override string ToString() { return string.Format("GridNode ({0})", result); }
      #endregion // ToString
      #region AccessFlagFields
      public bool PlaceTray { get { return FlagSet.AllFlagsSet(result, GridNodeResultFlags.PlaceTray); } set { int tmp = (int)result; if (value) FlagSet.SetFlag(ref tmp, (int)GridNodeResultFlags.PlaceTray); else FlagSet.RemoveFlag(ref tmp, (int)GridNodeResultFlags.PlaceTray); result = (GridNodeResultFlags)tmp; } }
      public bool PlaceEndTrayAtStart { get { return FlagSet.AllFlagsSet(result, GridNodeResultFlags.PlaceEndTrayAtStart); } set { int tmp = (int)result; if (value) FlagSet.SetFlag(ref tmp, (int)GridNodeResultFlags.PlaceEndTrayAtStart); else FlagSet.RemoveFlag(ref tmp, (int)GridNodeResultFlags.PlaceEndTrayAtStart); result = (GridNodeResultFlags)tmp; } }
      public bool PlaceEndTrayAtEnd { get { return FlagSet.AllFlagsSet(result, GridNodeResultFlags.PlaceEndTrayAtEnd); } set { int tmp = (int)result; if (value) FlagSet.SetFlag(ref tmp, (int)GridNodeResultFlags.PlaceEndTrayAtEnd); else FlagSet.RemoveFlag(ref tmp, (int)GridNodeResultFlags.PlaceEndTrayAtEnd); result = (GridNodeResultFlags)tmp; } }
      /// <summary>
      /// A profile overrides trays: with PlaceProfile set this is false even when tray flags are
      /// set; otherwise any one of the three tray flags makes it true.
      /// </summary>
      public bool PlaceAnyTray { get { if (PlaceProfile) return false; return FlagSet.AnyFlagsSet(result, GridNodeResultFlags.PlaceTray | GridNodeResultFlags.PlaceEndTrayAtStart | GridNodeResultFlags.PlaceEndTrayAtEnd); } }
      public bool MoveTrayLeft { get { return FlagSet.AllFlagsSet(result, GridNodeResultFlags.MoveTrayLeft); } set { int tmp = (int)result; if (value) FlagSet.SetFlag(ref tmp, (int)GridNodeResultFlags.MoveTrayLeft); else FlagSet.RemoveFlag(ref tmp, (int)GridNodeResultFlags.MoveTrayLeft); result = (GridNodeResultFlags)tmp; } }
      public bool MoveTrayRight { get { return FlagSet.AllFlagsSet(result, GridNodeResultFlags.MoveTrayRight); } set { int tmp = (int)result; if (value) FlagSet.SetFlag(ref tmp, (int)GridNodeResultFlags.MoveTrayRight); else FlagSet.RemoveFlag(ref tmp, (int)GridNodeResultFlags.MoveTrayRight); result = (GridNodeResultFlags)tmp; } }
      #endregion // AccessFlagFields
      #region AccessComputedFields
      /// <summary>
      /// True if either end-tray flag is set, regardless of PlaceProfile, unlike PlaceAnyTray.
      /// </summary>
      public bool PlaceEndTray { get { return FlagSet.AnyFlagsSet(result, GridNodeResultFlags.PlaceEndTrayAtStart | GridNodeResultFlags.PlaceEndTrayAtEnd); } }
      public bool PlaceProfile { get { return FlagSet.AllFlagsSet(result, GridNodeResultFlags.PlaceProfile); } set { int tmp = (int)result; if (value) FlagSet.SetFlag(ref tmp, (int)GridNodeResultFlags.PlaceProfile); else FlagSet.RemoveFlag(ref tmp, (int)GridNodeResultFlags.PlaceProfile); result = (GridNodeResultFlags)tmp; } }
      #endregion // AccessComputedFields
      #region PPF
      /// <summary>
      /// Clears every node flag at once, including PlaceProfile and the move flags.
      /// </summary>
      public void ClearResult() { result = GridNodeResultFlags.None; }
      #endregion // PPF
   } // class GridNode
} // namespace Brivelin.PlugIns.SolarPlants.Flat.Internals
