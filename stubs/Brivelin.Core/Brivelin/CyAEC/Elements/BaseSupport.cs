// Stand-in for the program's missing core framework.
using Brivelin.CyCore;
using Brivelin.CyCore.Quantities;

using Brivelin.CyCore.Collections;
using Brivelin.CyMath;using System;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A support (column) of a story.</summary>
    [Serializable]
    public class BaseSupport : AECElement, IAreaProvider
    {
        protected BaseSupport(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>Which area of a support is measured.</summary>
        public enum SupportAreaType
        {
            Outside,
            Side,
            LateralArea
        }

        /// <summary>The support's width: its properties', else its own.</summary>
        public virtual double Width
        {
            get { Support.BaseSupportProperties props = SizeProps; return props != null ? props.Width : width; }
            set { Support.BaseSupportProperties props = SizeProps; if (props != null) props.Width = value; else width = value; }
        }

        /// <summary>The support's depth: its properties', else its own.</summary>
        public virtual double Depth
        {
            get { Support.BaseSupportProperties props = SizeProps; return props != null ? props.Depth : depth; }
            set { Support.BaseSupportProperties props = SizeProps; if (props != null) props.Depth = value; else depth = value; }
        }

        /// <summary>The support's height: its properties', else its own.</summary>
        public virtual double Height
        {
            get { Support.BaseSupportProperties props = SizeProps; return props != null ? props.Height : height; }
            set { Support.BaseSupportProperties props = SizeProps; if (props != null) props.Height = value; else height = value; }
        }

        private double width, depth, height;

        /// <summary>The properties that hold the support's size, or null.</summary>
        private Support.BaseSupportProperties SizeProps
        {
            get { return objectProps.GetTypedObject(typeof(Support.BaseSupportProperties)) as Support.BaseSupportProperties; }
        }

        /// <summary>The support's plan: its width by its depth about its position.</summary>
        public override Brivelin.CyMath.Geo2D.Poly2 GetPoly2D(ViewMan2D viewMan)
        {
            return BoxFaces.Plan(Position, Width, Depth);
        }

        public virtual SupportProperties SupportProps { get; set; } = new SupportProperties();

        /// <summary>The length of a support: its height.</summary>
        public virtual double GetLength()
        {
            return Height;
        }

        public virtual double GetArea(params object[] parameters)
        {
            return GetAreaResult(parameters).Area;
        }

        /// <summary>The cross section (Outside) or the upright sides.</summary>
        public virtual AreaResult GetAreaResult(params object[] parameters)
        {
            bool crossSection = parameters.Length > 0 && parameters[0] is SupportAreaType && (SupportAreaType)parameters[0] == SupportAreaType.Outside;
            return new AreaResult(crossSection ? BoxFaces.CrossSection(Width, Depth) : BoxFaces.Sides(Width, Depth, Height));
        }

        public BaseSupport()
        {
        }

        /// <summary>A support standing at the position with its properties.</summary>
        public BaseSupport(Document doc, Vector3 position, BaseProperties properties)
            : base(doc)
        {
            Position = position == null ? null : new Vector3(position);
            // The support takes its own copy of the properties (they belong to it), whose size is its own.
            if (properties != null)
                objectProps.Add((BaseProperties)properties.Clone());
        }

        public Vector3 Position { get; set; }

        /// <summary>Transforms the support's position (and its children).</summary>
        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            if (Position != null)
                Position.Transform(matrix);
        }


        /// <summary>The faces of the support's solids.</summary>
        public virtual Brivelin.CyMath.Collections.Poly3ExList FacesPolys
        {
            get
            {
                Brivelin.CyMath.Collections.Poly3ExList faces = new Brivelin.CyMath.Collections.Poly3ExList();
                if (Solids != null)
                    foreach (Brivelin.CySolid.Solid solid in Solids)
                        faces.AddRange(solid.FacesPolys());
                return faces;
            }
        }
    }
}
