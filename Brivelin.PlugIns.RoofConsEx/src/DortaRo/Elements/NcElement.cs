using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyNcStruct;
using FenviVan.MelvaTix.Elements.Common;

namespace DortaRo.Elements
{
    /// <summary>
    /// Base of the elements that carry a node of the CNC structure: the flags of what the user set
    /// by hand, and the GUIDs of the other elements this one refers to.
    /// </summary>
    [Serializable()]
    public abstract class NcElement : AECElement, INcElement
    {
        private readonly System.Collections.Generic.List<ComponentManuelFlags> manuelFlags = new System.Collections.Generic.List<ComponentManuelFlags>();
        private GuidCollList diffElementGuids = new GuidCollList();

        protected NcElement(Document doc) : base(doc)
        {
        }

        protected NcElement(NcElement src) : base(src)
        {
            manuelFlags.AddRange(src.manuelFlags);
            diffElementGuids.AddRange(src.diffElementGuids);
        }

        protected NcElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public abstract NcNode Bough { get; set; }

        /// <summary>
        /// Marks the flag as set by hand.
        /// </summary>
        public virtual void SetManuel(ComponentManuelFlags flag)
        {
            if (!manuelFlags.Contains(flag))
                manuelFlags.Add(flag);
        }

        /// <summary>
        /// Lets the element take over a change made in its dialog.
        /// </summary>
        public virtual void CallUpdateModifiedObjectChanged()
        {
            UpdateModified(new BaseObjectEventArgs(this, BaseObjectEventDescription.eDialog, null));
        }

        /// <summary>
        /// Removes the references to the other elements that are no longer in the document.
        /// </summary>
        public virtual void RemoveDiffElementReferences(Document doc)
        {
            diffElementGuids.RemoveAll(guid => doc.FindObject(guid) == null);
        }

        /// <summary>
        /// Takes the hand-set flags and the references of the element it was cloned from.
        /// </summary>
        public virtual void OnInitClonedElement(BaseObject srcObj)
        {
            NcElement src = srcObj as NcElement;
            if (src == null || src == this)
                return;
            manuelFlags.Clear();
            manuelFlags.AddRange(src.manuelFlags);
            diffElementGuids = new GuidCollList();
            diffElementGuids.AddRange(src.diffElementGuids);
        }

        /// <summary>
        /// Moves the bar's axis of the node to the reference point (0 start, 1 middle, 2 end of
        /// the cross section); moving the CNC node needs the CNC engine, so nothing moves (false).
        /// </summary>
        protected static bool MoveAxis(NcNode node, int refPoint)
        {
            return false;
        }

        public GuidCollList DiffElementGuids
        {
            get { return diffElementGuids; }
        }
    }
}
