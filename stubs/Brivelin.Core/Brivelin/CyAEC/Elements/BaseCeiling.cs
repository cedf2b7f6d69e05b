// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Collections;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A ceiling.</summary>
    [Serializable]
    public class BaseCeiling : AECElement
    {
        /// <summary>A ceiling with the outline (and its holes) on the foil, with its properties.</summary>
        public BaseCeiling(Document document, BFoil foil, Poly2 contour, Poly3List holes, BasePropertiesCollList properties) : base(document)
        {
            Contour = contour;
            Holes = holes;
            if (properties != null)
                // The ceiling takes its own copies of the properties (they belong to it: their Parent).
                foreach (BaseProperties property in properties)
                    objectProps.Add((BaseProperties)property.Clone());
        }

        public virtual Poly2 Contour { get; set; }

        public Poly3List Holes { get; set; }

        /// <summary>Transforms the ceiling's contour and holes (and its children).</summary>
        public override void Transform(Brivelin.CyMath.Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            if (Contour != null)
                Contour.Transform(matrix);
            if (Holes != null)
                foreach (Poly3 hole in Holes)
                    hole.Transform(matrix);
        }

        public BaseCeiling()
        {
        }

        public BaseCeiling(Document document) : base(document)
        {
        }

        protected BaseCeiling(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>Whether the ceiling was made by the program (under a roof) rather than drawn: its level follows its top.</summary>
        public virtual bool Automatic { get; set; }

        /// <summary>The ceiling's thickness, from its properties.</summary>
        public virtual double Thickness
        {
            get { return CeilingProps == null ? 0.0 : CeilingProps.Thickness; }
        }

        /// <summary>The ceiling's own properties (from its properties list).</summary>
        public virtual Ceiling.BaseCeilingProperties CeilingProps
        {
            get { return Properties == null ? null : Properties.GetTypedObject(typeof(Ceiling.BaseCeilingProperties)) as Ceiling.BaseCeilingProperties; }
        }

        public System.Collections.Generic.List<BaseOpening> Openings { get; } = new System.Collections.Generic.List<BaseOpening>();

        private readonly Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties ownLayout = new Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties();

        /// <summary>The ceiling's layers: the layout among its properties (the one its layout page edits), else one of its own.</summary>
        public Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties Layout
        {
            get { return (Properties == null ? null : Properties.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties)) as Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties) ?? ownLayout; }
        }
    }
}
