// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A window construction: its raster, frame, casements, parameters and profiles.</summary>
    [Serializable]
    public class Construction
    {
        public Construction() : this(false)
        {
        }

        public Construction(bool isDoor)
        {
            Clear(isDoor);
        }

        public string Name { get; set; }

        public bool IsDoor { get; set; }

        public double Width { get; set; } = 1.0;

        public double Height { get; set; } = 1.0;

        public bool UseParapetHeight { get; set; }

        public double ParapetHeight { get; set; }

        public Raster Raster { get; private set; }

        public Frame Frame { get; private set; }

        public List<Casement> Casements { get; } = new List<Casement>();

        public List<Parameter> Parameters { get; } = new List<Parameter>();

        public ProfileList Profiles { get; } = new ProfileList();

        /// <summary>Whether the geometry was computed since the last change.</summary>
        public bool IsComputed { get; private set; }

        /// <summary>Takes the size, raster, frame, casements and parameters of the other construction (the parts are shared).</summary>
        public void CopyValuesFrom(Construction source)
        {
            Name = source.Name;
            IsDoor = source.IsDoor;
            Width = source.Width;
            Height = source.Height;
            UseParapetHeight = source.UseParapetHeight;
            ParapetHeight = source.ParapetHeight;
            Raster = source.Raster;
            Frame = source.Frame;
            Casements.Clear();
            Casements.AddRange(source.Casements);
            Parameters.Clear();
            Parameters.AddRange(source.Parameters);
            Profiles.CopyValuesFrom(source.Profiles);
            IsComputed = false;
        }

        /// <summary>A copy with lists of its own (the parts are shared).</summary>
        public Construction Copy()
        {
            var copy = new Construction(IsDoor);
            copy.CopyValuesFrom(this);
            copy.IsComputed = IsComputed;
            return copy;
        }

        /// <summary>Empties the construction: one raster field of its size, a frame without elements.</summary>
        public void Clear(bool isDoor)
        {
            IsDoor = isDoor;
            Raster = new Raster(this);
            Frame = new Frame(this);
            Casements.Clear();
            Parameters.Clear();
            IsComputed = false;
        }

        /// <summary>Computes the shapes: the frame is the raster's rectangle, elements and casements follow their nodes.</summary>
        public void ComputeGeometry()
        {
            Frame.Shape.SetRectangle(0, 0, Width, Height);
            foreach (ElementBase element in Frame.Elements)
                element.Compute();
            foreach (Casement casement in Casements)
            {
                casement.Compute();
                foreach (ElementBase element in casement.Elements)
                    element.Compute();
            }
            IsComputed = true;
        }

        /// <summary>A construction read back (a copied or loaded window's) points its parts back at itself.</summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            ReconstructReferences();
        }

        /// <summary>Points the parts back at this construction.</summary>
        public void ReconstructReferences()
        {
            Raster.ReconstructReferences(this);
            Frame.ReconstructReferences(this);
            foreach (Casement casement in Casements)
                casement.ReconstructReferences(this);
            foreach (Parameter parameter in Parameters)
                parameter.ReconstructReferences(this);
        }

        /// <summary>Gives each casement without a name (or with a name used twice) a new one.</summary>
        public void ValidateElementNames()
        {
            var names = new HashSet<string>();
            int number = 1;
            foreach (Casement casement in Casements)
            {
                while (string.IsNullOrEmpty(casement.Name) || names.Contains(casement.Name))
                    casement.Name = "F" + number++;
                names.Add(casement.Name);
            }
        }
    }
}
