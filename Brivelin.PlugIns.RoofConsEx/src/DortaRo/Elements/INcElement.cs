using FenviVan.MelvaTix.Elements.Common;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyNcStruct;
using System;


namespace DortaRo.Elements
{
    /// <summary>
    /// Contract for elements that carry a node link and keep references to other elements by their
    /// GUIDs.
    /// </summary>
    public interface INcElement
    {
        /// <summary>
        /// Flags für den Konstruktionsstandard
        /// strucutre && MF separat behandelt
        /// </summary>
        void SetManuel(ComponentManuelFlags flag);

        /// <summary>
        /// 3D Verband Elemente zuschneiedn, wenn es Änderungen gibt
        /// </summary>
        void CallUpdateModifiedObjectChanged();        

        /// <summary>
        /// zum Löschen einzelner Elemente aus dem Document
        /// </summary>
        void RemoveDiffElementReferences(Document doc);

        /// <summary>
        /// 3D Verband Elemente rennovieren, wenn es 3D BB &lt; min value gibt
        /// </summary>
        void OnInitClonedElement(BaseObject srcObj);        

        /// <summary>
        /// Node that this element is attached to; it can be read and replaced.
        /// </summary>
        NcNode Bough
        {
            get;
            set;
        }

        /// <summary>
        /// GUIDs of the other elements this element refers to; they are removed through
        /// RemoveDiffElementReferences.
        /// </summary>
        GuidCollList DiffElementGuids { get; }
    }
}
