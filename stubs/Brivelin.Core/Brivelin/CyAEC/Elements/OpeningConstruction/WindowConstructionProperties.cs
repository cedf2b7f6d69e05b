// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>The properties of a window built from a construction.</summary>
    [Serializable]
    public class WindowConstructionProperties : OpeningConstructionProperties
    {
    public WindowConstructionProperties() : base(typeof(BaseWindowConstruction), 0)
        {
        }

        public WindowConstructionProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

        /// <summary>A copy of the properties, with a copy of their construction.</summary>
        public WindowConstructionProperties(WindowConstructionProperties source) : base(typeof(BaseWindowConstruction), 0)
        {
            if (source == null)
                return;
            Width = source.Width;
            Height = source.Height;
            ParapetHeight = source.ParapetHeight;
            ConstructionFile = source.ConstructionFile;
            Construction = source.Construction == null ? new Construction() : source.Construction.Copy();
            WindowMaterials.AddRange(source.WindowMaterials);
        }

        /// <summary>The materials of the window's parts.</summary>
        public System.Collections.Generic.List<Brivelin.CyAEC.Materials.AECMaterial> WindowMaterials { get; } = new System.Collections.Generic.List<Brivelin.CyAEC.Materials.AECMaterial>();



        public virtual dynamic ParapetHeight { get; set; }

        public virtual dynamic ConstructionFile { get; set; }


        public virtual dynamic LoadConstructionFile(params object[] args)
        {
            return null;
        }
    }
}
