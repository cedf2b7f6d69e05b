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

        public virtual double Width { get; set; }

        public virtual double Depth { get; set; }

        public virtual double Height { get; set; }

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
            if (properties != null)
                objectProps.Add(properties);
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
