// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyAEC.Elements.Foundation;
using Brivelin.CyAEC.Elements.Layer;
using System;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;
namespace Brivelin.CyAEC.Elements
{
    /// <summary>A foundation slab: its outline, openings, thickness and layers.</summary>
    [Serializable]
    public class BaseFoundation : AECElement
    {
        protected BaseFoundation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }


        public BaseFoundation()
        {
        }

        public BaseFoundation(Document doc) : base(doc)
        {
        }

        /// <summary>A foundation with the outline on the foil, with copies of the properties of the list.</summary>
        public BaseFoundation(Document doc, BFoil foil, Poly2 contour, BasePropertiesCollList properties)
            : base(doc)
        {
            Contour = contour;
            foreach (BaseProperties props in properties ?? new BasePropertiesCollList())
                objectProps.Add((BaseProperties)props.Clone());
        }

        public Poly2 Contour { get; set; }

        /// <summary>Transforms the foundation's contour (and its children).</summary>
        public override void Transform(Brivelin.CyMath.Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            if (Contour != null)
                Contour.Transform(matrix);
        }

        /// <summary>The foundation's plan area (the area of its contour); the story is the one it lies on, or null.</summary>
        public double GetArea(Brivelin.CyAEC.Model.BStory story)
        {
            return Contour != null ? Contour.Area : 0;
        }


        public virtual List<BaseOpening> Openings { get; } = new List<BaseOpening>();

        /// <summary>The foundation's own properties (type, thickness, level) among its properties.</summary>
        public virtual BaseFoundationProperties FoundationProps
        {
            get { return Properties != null ? Properties.GetTypedObject(typeof(BaseFoundationProperties)) as BaseFoundationProperties : null; }
        }

        private readonly BaseLayoutProperties ownLayout = new BaseLayoutProperties();

        /// <summary>The foundation's layers: the layout among its properties (the one its layout page edits), else one of its own.</summary>
        public virtual BaseLayoutProperties Layout
        {
            get { return (Properties != null ? Properties.GetTypedObject(typeof(BaseLayoutProperties)) as BaseLayoutProperties : null) ?? ownLayout; }
        }

        /// <summary>The foundation's body, built anew from its contour and properties.</summary>
        public override Brivelin.CySolid.Collections.SolidCollList Solids
        {
            get
            {
                ConstructSolidGeometry();
                return base.Solids;
            }
            set { base.Solids = value; }
        }

        /// <summary>The body: its contour from the top of its story (raised by its level) down by its thickness.</summary>
        public override void ConstructSolidGeometry()
        {
            ClearSolidGeometry();
            BaseFoundationProperties props = FoundationProps;
            Brivelin.CyAEC.Model.BStory story = AECManager.GetStoryFromFoil(Foil);
            if (Contour == null || Contour.Points.Count < 3 || props == null || props.Thickness <= 0)
                return;
            double top = (story != null ? story.Level + story.Height : 0) + props.Level;
            var solid = new Brivelin.CySolid.Solid();
            solid.Sweep(new Brivelin.CyMath.Geo3D.Poly3(Contour, top - props.Thickness) { Closed = true }, new Brivelin.CyMath.Vector3(0, 0, props.Thickness));
            base.Solids.Add(solid);
        }
    }
}
