// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;
using Brivelin.CyAEC.Model;
namespace Brivelin.CyAEC.Elements
{
    /// <summary>A strip foundation under walls: laid out and measured like a wall.</summary>
    public class BaseStripFoundation : BaseWall
    {

        public BaseStripFoundation()
        {
        }

        /// <summary>A strip foundation along the axis from p1 to p2 in the story.</summary>
        public BaseStripFoundation(Document doc, BStory story, Vector3 p1, Vector3 p2, double topLevel, double bottomLevel, BasePropertiesCollList properties)
            : base(doc)
        {
            Story = story;
            CenterLine = new Line3(p1, p2);
            TopLevel = topLevel;
            BottomLevel = bottomLevel;
            Height = topLevel - bottomLevel;
            if (properties != null)
                foreach (BaseProperties props in properties)
                    Properties.Add(props);
        }

        public BStory Story { get; set; }

        /// <summary>The strip's plan area: its length by its thickness.</summary>
        public double GetArea()
        {
            return Length * Thickness;
        }

        public double TopLevel { get; set; }

        public double BottomLevel { get; set; }
    }
}
