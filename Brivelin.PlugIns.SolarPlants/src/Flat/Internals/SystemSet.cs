/*
 * Groups several SystemDefinitions into one set, tagged with a generator-type string that is
 * copied and serialized along with it. CreateSystemSetAt builds a rectangular block of cells
 * around a chosen field, split into one definition per column or per row according to the grid
 * direction. IsAssignable checks every cell against the grid, CreateFieldPolygons gives
 * world-space geometry for all of them, and ComputeSpacingRatio derives a ratio from the length of
 * the first definition.
 */
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil.Collections;
using System;
using System.Runtime.Serialization;

namespace Brivelin.PlugIns.SolarPlants.Flat.Internals
{
   [Serializable()]
   public class SystemSet : BaseList<SystemDefinition>
   {
   private string supposedGeneratorType = String.Empty;
      #region Constructors
      public SystemSet() : base() { }
      public SystemSet(int capacity) : base(capacity) { }
      public SystemSet(SystemSet source) : base(source) { if (source != null) supposedGeneratorType = source.supposedGeneratorType; }
      #endregion // Constructors
      #region DeserializationConstructors
      /// <summary>
      /// When the stream holds no "supposedGeneratorType" entry, the read throws, the exception is
      /// swallowed and the field keeps its empty-string initializer.
      /// </summary>
      protected SystemSet(SerializationInfo info, StreamingContext context) : base(info, context)
       {
            try
            {
                  supposedGeneratorType = info.GetString("supposedGeneratorType");
            }
            catch (Exception)
            { }
       }
      #endregion // DeserializationConstructors
      #region Copy
      public override object Clone() { return new SystemSet(this); }
      #endregion // Copy
      #region Copy
      /// <summary>
      /// The generator type is copied by hand after DeepCopyFieldsTo fills the list.
      /// </summary>
      public override object Copy()
      {
         SystemSet newSet = new SystemSet(this.Count);
         this.DeepCopyFieldsTo(newSet);
         newSet.supposedGeneratorType = this.supposedGeneratorType;
         return newSet;
      }
      #endregion // Copy
      public override void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         base.GetObjectData(info, context);
         info.AddValue("supposedGeneratorType", supposedGeneratorType);
      }
      #region AccessPropertyFields
      public string SupposedGeneratorType
      {
         get { return supposedGeneratorType; }
         set { supposedGeneratorType = value; }
      }
        #endregion // AccessPropertyFields
        #region PPF
        /// <summary>
        /// True only if every cell of every definition is assignable in theGrid.Fields; an empty
        /// set, or one holding only empty definitions, returns true.
        /// </summary>
        public bool IsAssignable(Grid theGrid)
      {
         for (int i = 0; i < this.Count; ++i)
         {
            for(int j = 0; j < this[i].Count; ++j)
            {
               if (!theGrid.Fields[this[i][j].Index0, this[i][j].Index1].IsAssignable)
                  return false;
            }
         }
         return true;
      }
      public Poly3List CreateFieldPolygons(Grid theGrid)
      {
         Poly3List poly3List = new Poly3List();
         for (int i = 0; i < this.Count; ++i)
         {
            for(int j = 0; j < this[i].Count; ++j)
            {
               Poly3 poly3 = new Poly3(theGrid.GetGridFieldPoly(this[i][j]));
               poly3.Transform(theGrid.LocalToWorldTransformation);
               poly3List.Add(poly3);
            }
         }
         return poly3List;
      }
      /// <summary>
      /// Returns (f - 1) / f for the smallest f from 3 to 7 that divides the first definition's
      /// cell count, or f = 8 when none does. Examples: 10 cells give f = 5 and 0.8; 11 cells give
      /// 7/8; an empty first definition gives f = 3 and 2/3; an empty set gives 1.0. Only the first
      /// definition is looked at.
      /// </summary>
      internal double ComputeSpacingRatio()
      {
            if (this.Count == 0)
                  return 1.0;
            int factor = 3;
            while (!Util.NearZero((double)this[0].Count % factor) && factor < 8)
                  factor += 1;
            return (double)(factor - 1) / factor;
      }
      #endregion // PPF
      #region CyExt
      /// <summary>
      /// Returns null when the grid is null or has fewer fields than requested along either axis.
      /// </summary>
      public static SystemSet CreateSystemSetAt(Grid theGrid, GridIndex gridFieldIndex, int columns, int rows)
      {
         if (theGrid == null || theGrid.FieldCountX < columns || theGrid.FieldCountY < rows)
            return null;
         // Centers the block on the given cell, then clamps it inside the grid. Example: 10 fields
         // in X, 4 columns, Index0 9: 9 - 2 = 7, kept by Max(…, 0), then Min(7, 6) = 6, so the
         // block spans columns 6 to 9.
         int startX = Util.Min(Util.Max(gridFieldIndex.Index0 - columns / 2, 0), theGrid.FieldCountX - columns);
         int startY = Util.Min(Util.Max(gridFieldIndex.Index1 - rows / 2, 0), theGrid.FieldCountY - rows);
         SystemSet newSet;
         // With DefaultDirY each definition is one column of the block, listing its cells in
         // rising Y, and the set holds `columns` definitions; otherwise each definition is one row
         // in rising X and the set holds `rows`.
         if (theGrid.DefaultDirY)
         {
            newSet = new SystemSet(columns);
            for (int j = startX; j < startX + columns; ++j)
            {
               SystemDefinition newSysDef = new SystemDefinition(rows);
               for (int i = startY; i < startY + rows; ++i)
               {
                  newSysDef.Add(new GridIndex(j, i));
               }
               newSet.Add(newSysDef);
            }
         }
         else // default dir X
         {
            newSet = new SystemSet(rows);
            for (int i = startY; i < startY + rows; ++i)
            {
               SystemDefinition newSysDef = new SystemDefinition(columns);
               for (int j = startX; j < startX + columns; ++j)
               {
                  newSysDef.Add(new GridIndex(j, i));
               }
               newSet.Add(newSysDef);
            }
         }
         return newSet;
      }
      #endregion // CyExt
   } // class SystemSet
}
