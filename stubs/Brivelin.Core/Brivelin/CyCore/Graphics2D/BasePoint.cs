// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>A 2D point.</summary>
    [Serializable]
    public class BasePoint : Base2DObject
    {
        public BasePoint(Document document, bool viewSpecific, Vector3 position, Point2DProperties properties, bool copyProperties)
            : base(document, viewSpecific, properties, copyProperties)
        {
            Position = position;
        }

        public Vector3 Position { get; set; }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            viewMan.InsertV2DObject(this, new V2DPoint(new Vector2(Position), new MarkerProperties()));
        }
    }
}
