using System;
using System.Runtime.Serialization;
using Brivelin.CyNcStruct;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;

namespace DortaRo.Elements.BarElements
{
    /// <summary>
    /// Properties of a bar element: cross section, materials and the node of the CNC structure
    /// (Bough) that the bar carries.
    /// </summary>
    [Serializable()]
    public class BarNcBaseProperties : AECNcNodeElementProperties, IBarNcBaseProperties
    {
        public BarNcBaseProperties(Type baseObjectType, int subType, bool createDefaultMaterials)
            : base(baseObjectType, subType, createDefaultMaterials)
        {
        }

        private readonly System.Collections.Generic.List<ComponentManuelFlags> manuelFlags = new System.Collections.Generic.List<ComponentManuelFlags>();

        /// <summary>
        /// The 3D preview the properties are shown in by the dialog; null outside the dialog.
        /// </summary>
        public object Preview3D { get; set; }

        /// <summary>
        /// The bar's name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Copies the bar's name with the section and material.
        /// </summary>
        public override void CopyValuesTo(Brivelin.CyGUI.Base.CyDialogData destination)
        {
            base.CopyValuesTo(destination);
            BarNcBaseProperties target = destination as BarNcBaseProperties;
            if (target != null && target != this)
                target.Name = Name;
        }

        /// <summary>
        /// Marks the value as set by hand.
        /// </summary>
        public void SetManuelFlag(ComponentManuelFlags flag)
        {
            if (!manuelFlags.Contains(flag))
                manuelFlags.Add(flag);
        }

        /// <summary>
        /// Whether the value was set by hand.
        /// </summary>
        public bool IsManuel(ComponentManuelFlags flag)
        {
            return manuelFlags.Contains(flag);
        }

        public BarNcBaseProperties(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
