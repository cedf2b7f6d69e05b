/*
 * Represents one system as an ordered list of grid cell indices and turns it into geometry through
 * the Grid passed in: a world-space polygon for each cell, and tray lines across the joint bounds
 * of all its cells. Equality is by value and depends on order, with a null-aware operator pair and
 * a hash consistent with it.
 */
using Brivelin.CyGUI;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyUtil.Collections;
using System;
using System.Runtime.Serialization;

namespace Brivelin.PlugIns.SolarPlants.Flat.Internals
{
   [Serializable()]
   public class SystemDefinition : BaseList<GridIndex>
   {
      #region Constructors
      public SystemDefinition() : base() { }
      public SystemDefinition(int capacity) : base(capacity) { }
      public SystemDefinition(SystemDefinition source) : base(source) { }
      #endregion // Constructors
      #region DeserializationConstructors
      protected SystemDefinition(SerializationInfo info, StreamingContext context) : base(info, context) { }
      #endregion // DeserializationConstructors
      #region Copy
      public override object Clone() { return new SystemDefinition(this); }
      #endregion // Copy
      #region Copy
      /// <summary>
      /// Builds a list sized to the current count and fills it through DeepCopyFieldsTo, while
      /// Clone goes through the copy constructor.
      /// </summary>
      public override object Copy()
      {
         SystemDefinition newList = new SystemDefinition(this.Count);
         this.DeepCopyFieldsTo(newList);
         return newList;
      }
      #endregion // Copy
      #region PPF
      /// <summary>
      /// Yields one polygon per cell, in list order, each moved from grid space into world space
      /// with the grid's LocalToWorldTransformation.
      /// </summary>
      public Poly3List CreateFieldPolygons(Grid theGrid)
      {
         Poly3List poly3List = new Poly3List();
         for (int i = 0; i < this.Count; ++i)
         {
            Poly3 poly3 = new Poly3(theGrid.GetGridFieldPoly(this[i]));
            poly3.Transform(theGrid.LocalToWorldTransformation);
            poly3List.Add(poly3);
         }
         return poly3List;
      }
      /// <summary>
      /// The lines stay in the grid's local 2D coordinates; unlike CreateFieldPolygons, no
      /// transformation is applied.
      /// </summary>
      public Line2List CreateTrayLines(Grid theGrid)
      {
         Line2List line2List = new Line2List();
         // The first cell's bounds object becomes the running box, and AddBounds grows it with
         // each later cell.
         BBox2 allFieldsBounds = null;
         for (int i = 0; i < this.Count; ++i)
         {
            BBox2 fieldBounds = theGrid.GetGridFieldBounds(this[i]);
            if ((object)allFieldsBounds == null) allFieldsBounds = fieldBounds;
            else allFieldsBounds.AddBounds(fieldBounds);
         }

         // An empty definition has no bounds and gets an empty list.
         if ((object)allFieldsBounds == null)
            return line2List;
         // With DefaultDirY the lines run along Y and split the box across X; otherwise they run
         // along X and split it across Y.
         if (theGrid.DefaultDirY)
         {
            line2List.Add(new Line2(allFieldsBounds.min.x, allFieldsBounds.min.y, allFieldsBounds.min.x, allFieldsBounds.max.y));
            // Example: a box 3 tray widths wide gives columns = 3, so lines sit at min.x, min.x +
            // w, min.x + 2w and max.x, four in all. A width that rounds to 0 or 1 gives just the
            // two outer lines.
            int columns = Util.RoundToInt(allFieldsBounds.Width / Grid.tray_width);
            if (columns > 1)
            {
               double xpos = allFieldsBounds.min.x;
               for (int j = 1; j < columns; ++j)
               {
                  xpos += Grid.tray_width;
                  line2List.Add(new Line2(xpos, allFieldsBounds.min.y, xpos, allFieldsBounds.max.y));
               }
            }
            line2List.Add(new Line2(allFieldsBounds.max.x, allFieldsBounds.min.y, allFieldsBounds.max.x, allFieldsBounds.max.y));
         }
         else
         {
            line2List.Add(new Line2(allFieldsBounds.min.x, allFieldsBounds.min.y, allFieldsBounds.max.x, allFieldsBounds.min.y));
            int rows = Util.RoundToInt(allFieldsBounds.Height / Grid.tray_width);
            if(rows > 1)
            {
               double ypos = allFieldsBounds.min.y;
               for (int j = 1; j < rows; ++j)
               {
                  ypos += Grid.tray_width;
                  line2List.Add(new Line2(allFieldsBounds.min.x, ypos, allFieldsBounds.max.x, ypos));
               }
            }
            line2List.Add(new Line2(allFieldsBounds.min.x, allFieldsBounds.max.y, allFieldsBounds.max.x, allFieldsBounds.max.y));
         }
         return line2List;
      }
      // static
      public static bool operator ==(SystemDefinition sysDef1, SystemDefinition sysDef2)
      {
         if ((object)sysDef1 == null && (object)sysDef2 == null)
            return true;
         if ((object)sysDef1 == null)
            return false;
         return sysDef1.Equals(sysDef2);
      }
      public static bool operator !=(SystemDefinition sysDef1, SystemDefinition sysDef2) { return !(sysDef1 == sysDef2); }
      // Equals
      public override bool Equals(object obj)
      {
         SystemDefinition sysDef = obj as SystemDefinition;
         if ((object)sysDef == null)
            return false;
         if ((object)this == (object)sysDef)
            return true;
         // Compares counts first, then cells position by position, so the same cells in another
         // order are not equal.
         if (sysDef.Count != this.Count)
            return false;

         for(int i = 0; i < this.Count; ++i)
         {
            if (!this[i].Equals(sysDef[i]))
               return false;
         }
         return true;
      }
      // GetHashCode
      public override int GetHashCode()
      {
         // XOR does not depend on order, so lists that are equal always share a hash, and
         // reordered lists do as well.
         int ret = this.Count.GetHashCode();
         foreach (GridIndex idx in this)
            ret = ret ^ idx.GetHashCode();
         return ret;
      }
      // ToString
      public override string ToString() { return string.Format("SystemDefinition ({0} fields)", this.Count); }
      #endregion // PPF
   } // class SystemDefinition
}
