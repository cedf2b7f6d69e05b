// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A window construction: its elements and their geometry.</summary>
    public class Construction
    {
        /// <summary>The construction's casements.</summary>
        public System.Collections.Generic.List<Casement> Casements { get; private set; } = new System.Collections.Generic.List<Casement>();

        /// <summary>The construction's dimension parameters.</summary>
        public System.Collections.Generic.List<Parameter> Parameters { get; private set; } = new System.Collections.Generic.List<Parameter>();

        /// <summary>The outer frame of the construction (its elements and shape).</summary>
        public virtual dynamic Frame { get; set; }

        /// <summary>Whether the geometry of the elements was computed for the current size.</summary>
        public bool IsComputed { get; private set; }

        /// <summary>Computes the elements' geometry for the size (the stand-in has no element geometry; it marks the size as taken).</summary>
        public void ComputeGeometry()
        {
            IsComputed = true;
        }

        /// <summary>Takes the size and the elements of the other construction.</summary>
        public void CopyValuesFrom(Construction source)
        {
            Width = source.Width;
            Height = source.Height;
            UseParapetHeight = source.UseParapetHeight;
            ParapetHeight = source.ParapetHeight;
            Frame = source.Frame;
            Casements = new System.Collections.Generic.List<Casement>(source.Casements);
            Parameters = new System.Collections.Generic.List<Parameter>(source.Parameters);
            IsComputed = false;
        }

        /// <summary>A copy with lists of its own (the casements and parameters are shared).</summary>
        public Construction Copy()
        {
            Construction copy = (Construction)MemberwiseClone();
            copy.Casements = new System.Collections.Generic.List<Casement>(Casements);
            copy.Parameters = new System.Collections.Generic.List<Parameter>(Parameters);
            return copy;
        }


    public virtual dynamic Width { get; set; }

    public virtual dynamic Height { get; set; }

    public virtual dynamic UseParapetHeight { get; set; }

    public virtual dynamic ParapetHeight { get; set; }
    }
}
