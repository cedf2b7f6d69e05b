/*
 * Pairs a system-set index with a system-definition index so a grid field can point at one
 * definition; SystemSetList turns such a pair into the SystemDefinition it names, or null when
 * either part is out of range.
 */
using System;
using System.Runtime.Serialization;

namespace Brivelin.PlugIns.SolarPlants.Flat.Internals
{
   [Serializable()]
   public struct SystemIndex : IEquatable<SystemIndex>, ISerializable
   {
      #region Fields
      private int setIndex;
      private int sysIndex;
      #endregion // Fields
      #region Constructors
      /// <summary>
      /// The set index comes first, the definition index second; GridField uses (-1, -1) for no
      /// system.
      /// </summary>
      public SystemIndex(int systemSetIndex, int systemDefIndex) { setIndex = systemSetIndex; sysIndex = systemDefIndex; }
      public SystemIndex(SystemIndex src) { setIndex = src.setIndex; sysIndex = src.sysIndex; }
      #endregion // Constructors
      #region Serialization
      /// <summary>
      /// Reads back the same two named integers GetObjectData writes, so both parts survive
      /// serialization.
      /// </summary>
      public SystemIndex(SerializationInfo info, StreamingContext context)
      {
         setIndex = info.GetInt32("setIndex");
         sysIndex = info.GetInt32("sysIndex");
      }
      public void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         info.AddValue("setIndex", setIndex);
         info.AddValue("sysIndex", sysIndex);
      }
      #endregion // Serialization
      #region Equals
      /// <summary>
      /// Equal only when both parts match.
      /// </summary>
      public bool Equals(SystemIndex other) { return setIndex == other.setIndex && sysIndex == other.sysIndex; }
      public static bool operator ==(SystemIndex sysIndex, SystemIndex index2) { return sysIndex.Equals(index2); }
      public static bool operator !=(SystemIndex sysIndex, SystemIndex index2) { return !(sysIndex == index2); }
      public override bool Equals(object obj) { return obj is SystemIndex && this.Equals((SystemIndex)obj); }
      #endregion // Equals
      #region GetHashCode
      public override int GetHashCode() { return setIndex.GetHashCode() ^ sysIndex.GetHashCode(); }
      #endregion // GetHashCode
      #region ToString
      public override string ToString() { return string.Format("SystemIndex ({0}, {1})", setIndex, sysIndex); }
      #endregion // ToString
      #region AccessPropertyFields
      public int SystemSetIndex { get { return setIndex; } set { setIndex = value; } }
      public int SystemDefinitionIndex { get { return sysIndex; } set { sysIndex = value; } }
      #endregion // AccessPropertyFields
      #region AccessComputedFields
      /// <summary>
      /// The three states split by sign: empty has both negative, unassigned has a negative set and
      /// a definition of 0 or more, assigned has both at 0 or more. A set of 0 or more with a
      /// negative definition matches none of them.
      /// </summary>
      public bool IsEmpty { get { return setIndex < 0 && sysIndex < 0; } }
      public bool IsUnassignedSystem { get { return setIndex < 0 && sysIndex >= 0; } }
      public bool IsAssignedSystem { get { return setIndex >= 0 && sysIndex >= 0; } }
      #endregion // AccessComputedFields
   } // struct SystemIndex
}
