/*
 * Keeps all system sets and lets callers treat the two-level structure as one list of systems: a
 * SystemIndex looks up or removes a single definition, and SystemCount adds up the definitions
 * across all sets.
 */
using Brivelin.CyUtil.Collections;
using System;
using System.Runtime.Serialization;

namespace Brivelin.PlugIns.SolarPlants.Flat.Internals
{
   [Serializable()]
   public class SystemSetList : BaseList<SystemSet>
   {
      #region Constructors
      public SystemSetList() : base() { }
      public SystemSetList(int capacity) : base(capacity) { }
      public SystemSetList(SystemSetList source) : base(source) { }
      #endregion // Constructors
      #region DeserializationConstructors
      protected SystemSetList(SerializationInfo info, StreamingContext context) : base(info, context) { }
      #endregion // DeserializationConstructors
      #region Copy
      public override object Clone() { return new SystemSetList(this); }
      #endregion // Copy
      #region Copy
      public override object Copy()
      {
         SystemSetList newList = new SystemSetList(this.Count);
         this.DeepCopyFieldsTo(newList);
         return newList;
      }
      #endregion // Copy
      #region AccessPropertyFields
      /// <summary>
      /// Either index out of range, negative ones included, gives null instead of an exception, so
      /// an empty or unassigned SystemIndex resolves to null.
      /// </summary>
      public SystemDefinition this[SystemIndex systemIndex]
      {
         get
         {
            if (systemIndex.SystemSetIndex < 0 || systemIndex.SystemSetIndex >= this.Count)
               return null;
            SystemSet theSystemSet = this[systemIndex.SystemSetIndex];
            if (systemIndex.SystemDefinitionIndex < 0 || systemIndex.SystemDefinitionIndex >= theSystemSet.Count)
               return null;
            return theSystemSet[systemIndex.SystemDefinitionIndex];
         }
      }
      /// <summary>
      /// Computed on each call by walking every set.
      /// </summary>
      public int SystemCount
      {
         get
         {
            int count = 0;
            foreach (SystemSet set in this)
            {
               count += set.Count;
            }
            return count;
         }
      }
      #endregion // AccessPropertyFields
      #region PPF
      /// <summary>
      /// Only the set index is checked against this list, and an out-of-range value returns without
      /// any change; the definition index goes straight to that set's RemoveAt.
      /// </summary>
      public void RemoveSystemAt(SystemIndex systemIndex)
      {
         if (systemIndex.SystemSetIndex < 0 || systemIndex.SystemSetIndex >= this.Count)
            return;
         this[systemIndex.SystemSetIndex].RemoveAt(systemIndex.SystemDefinitionIndex);
      }
      #endregion // PPF
   } // class SystemSetList
}
