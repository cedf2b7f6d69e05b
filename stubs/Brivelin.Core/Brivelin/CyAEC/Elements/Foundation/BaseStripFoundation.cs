// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Model;
namespace Brivelin.CyAEC.Elements
{
    /// <summary>A strip foundation under walls: laid out and measured like a wall.</summary>
    [Serializable]
    public class BaseStripFoundation : BaseWall
    {
        protected BaseStripFoundation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }


        public BaseStripFoundation()
        {
        }

        /// <summary>
        /// A strip foundation along the axis from p1 to p2 in the story, from its foot level up to its top level,
        /// as thick as its properties say.
        /// </summary>
        public BaseStripFoundation(Document doc, BStory story, Vector3 p1, Vector3 p2, double footLevel, double topLevel, BasePropertiesCollList properties)
            : base(doc)
        {
            Story = story;
            ParentStory = story;
            CenterLine = new Line3(p1, p2);
            FootLevel = footLevel;
            Height = topLevel - footLevel;
            if (properties != null)
                foreach (BaseProperties props in properties)
                    Properties.Add(props);
            Props = Properties.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Wall.BaseWallProperties)) as Brivelin.CyAEC.Elements.Wall.BaseWallProperties;
            LayoutProps = Properties.GetTypedObject(typeof(BaseLayoutProperties)) as BaseLayoutProperties;
            if (Props != null)
                Thickness = Props.Thickness;
        }

        public BStory Story { get; set; }

        /// <summary>The strip's plan area: its length by its thickness.</summary>
        public double GetArea()
        {
            return Length * Thickness;
        }

        /// <summary>The level of the strip's foot.</summary>
        public double FootLevel { get; set; }

        public override double Level
        {
            get { return FootLevel; }
        }

        /// <summary>The strip's body, built anew from its axis, thickness and levels.</summary>
        public override Brivelin.CySolid.Collections.SolidCollList Solids
        {
            get
            {
                ConstructSolidGeometry();
                return base.Solids;
            }
            set { base.Solids = value; }
        }
    }
}
