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
            // The default construction: one rectangular casement over the raster's one field.
            var casement = new CasementRectangle(Construction);
            casement.NodeRightTop.NodeX = casement.NodeRightTop.NodeY = 1;
            Construction.Casements.Add(casement);
            // The window has the size of its construction.
            Width = Construction.Width;
            Height = Construction.Height;
        }

        public WindowConstructionProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

        /// <summary>A copy of the properties, with a copy of their construction.</summary>
        public WindowConstructionProperties(WindowConstructionProperties source) : base(typeof(BaseWindowConstruction), 0)
        {
            if (source != null)
                source.CopyValuesTo(this);
        }

        /// <summary>Copies the size, the construction file, a copy of the construction and the materials to other window properties.</summary>
        public override void CopyValuesTo(Brivelin.CyGUI.Base.CyDialogData destination)
        {
            base.CopyValuesTo(destination);
            var target = destination as WindowConstructionProperties;
            if (target == null || target == this)
                return;
            target.Width = Width;
            target.Height = Height;
            target.ParapetHeight = ParapetHeight;
            target.ConstructionFile = ConstructionFile;
            target.Construction = Construction == null ? new Construction() : Construction.Copy();
            target.WindowMaterials.Clear();
            target.WindowMaterials.AddRange(WindowMaterials);
        }

        /// <summary>The materials of the window's parts.</summary>
        public System.Collections.Generic.List<Brivelin.CyAEC.Materials.AECMaterial> WindowMaterials { get; } = new System.Collections.Generic.List<Brivelin.CyAEC.Materials.AECMaterial>();

        /// <summary>The construction file the window was taken from (a catalogue entry), or null.</summary>
        public virtual string ConstructionFile { get; set; }

        /// <summary>
        /// Reads the construction from <see cref="ConstructionFile"/> by the openings' loader for its extension; with
        /// <paramref name="useObjectSize"/> the window takes the construction's size, else the construction the window's.
        /// </summary>
        public virtual void LoadConstructionFile(bool useObjectSize)
        {
            Brivelin.CyUtil.IO.IFileTypeCategory category;
            Brivelin.CyUtil.IO.IOManager.IOCategories.TryGetValue(AECCategoryType.Openings, out category);
            IConstructionLoader loader = category == null || string.IsNullOrEmpty(ConstructionFile) ? null : category.IORegister.FindLoaderByExtension(ConstructionFile) as IConstructionLoader;
            Construction construction = loader == null ? null : loader.Load(ConstructionFile);
            if (construction == null)
                return;
            Construction.CopyValuesFrom(construction);
            if (useObjectSize)
            {
                Width = construction.Width;
                Height = construction.Height;
                if (construction.UseParapetHeight)
                    ParapetHeight = construction.ParapetHeight;
            }
            else
            {
                Construction.Width = Width;
                Construction.Height = Height;
            }
        }
    }
}
