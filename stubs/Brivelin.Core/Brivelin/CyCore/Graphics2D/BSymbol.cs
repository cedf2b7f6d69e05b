// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.IO;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using System.Linq;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A symbol: a foil of 2D objects placed as one (a drawing loaded from a file, placed in a foil).</summary>
    [Serializable]
    public class BSymbol : BFoil
    {
        protected BSymbol(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public BSymbol()
        {
            Props = new SymbolProperties { V2DObjects = V2DObjects };
            objectProps.Add(Props);
        }

        /// <summary>A symbol of the 2D objects loaded from the file.</summary>
        public BSymbol(Document document, V2DObjectCollList v2dObjects, string fileName)
            : base(document, Path.GetFileNameWithoutExtension(fileName))
        {
            V2DObjects.AddRange(v2dObjects);
            FileName = fileName;
            Props = new SymbolProperties { V2DObjects = V2DObjects };
            objectProps.Add(Props);
        }

        public V2DObjectList V2DObjects { get; } = new V2DObjectList();

        /// <summary>The file the symbol was loaded from.</summary>
        public string FileName { get; private set; }

        /// <summary>Where the symbol was placed.</summary>
        public Vector3 Position { get; set; } = new Vector3();

        public SymbolProperties Props { get; private set; }


        /// <summary>Tells the views that the symbol's data was applied (raised as AppliedData).</summary>
        public override void FireAppliedData(object sender)
        {
            if (AppliedData != null)
                AppliedData(sender ?? this, EventArgs.Empty);
        }

        [field: NonSerialized]
        public event EventHandler AppliedData;

        /// <summary>The symbol's 2D objects, scaled by its scale and moved to where it was placed.</summary>
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            foreach (V2DObject v2dObject in PlacedObjects())
                viewMan.InsertV2DObject(this, v2dObject);
        }

        /// <summary>Copies of the symbol's 2D objects as placed: scaled (ScaleX, ScaleY) about its origin and moved to its position.</summary>
        internal IEnumerable<V2DObject> PlacedObjects()
        {
            Vector2 offset = new Vector2(Position);
            double scaleX = Props.ScaleX, scaleY = Props.ScaleY;
            Func<Vector2, Vector2> place = p => new Vector2(p.x * scaleX, p.y * scaleY) + offset;
            return V2DObjects.Select(v2dObject => Placed(v2dObject, place, scaleX, scaleY));
        }

        /// <summary>A copy of the 2D object with its points placed (a text's size scaled too; kinds without points as they are).</summary>
        private static V2DObject Placed(V2DObject v2dObject, Func<Vector2, Vector2> place, double scaleX, double scaleY)
        {
            V2DPolygon polygon = v2dObject as V2DPolygon;
            if (polygon != null)
            {
                Poly2Ex poly = new Poly2Ex();
                foreach (Poly2 contour in polygon.Poly.Contours)
                    poly.Contours.Add(new Poly2(contour.Points.Select(place)) { Closed = contour.Closed });
                return new V2DPolygon(poly, polygon.FillProps, polygon.LineProps) { Visible = polygon.Visible };
            }
            V2DLine line = v2dObject as V2DLine;
            if (line != null)
                return new V2DLine(new Line2(place(line.Line.p1), place(line.Line.p2)), line.LineProps) { Visible = line.Visible };
            V2DText text = v2dObject as V2DText;
            if (text != null)
                return new V2DText(place(text.Position), text.Text, text.TheFont, text.WorldHeight * scaleY, text.WorldWidth * scaleX, text.Scaled, text.Angle, text.FontColor,
                                   text.LineCount, text.HAlign, text.VAlign, text.Flags, 0) { TextModifier = text.TextModifier, Visible = text.Visible };
            V2DPoint point = v2dObject as V2DPoint;
            if (point != null)
                return new V2DPoint(place(point.Point), point.MarkerProps) { Visible = point.Visible };
            return v2dObject;
        }
    }
}
