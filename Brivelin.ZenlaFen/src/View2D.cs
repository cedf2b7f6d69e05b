/*
 * A plan-view window for a document; both constructors hand everything to the MDIChild base, and
 * the shorter one passes an empty Guid and null form properties.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.ZenlaFen
{
    /// <summary>A plan (2D) view of a document.</summary>
    public class View2D : MDIChild
    {
        public View2D(MDIParent parent, Document document, ViewMan2D viewMan)
            : base(parent, document, viewMan, Guid.Empty, null)
        {
        }

        public View2D(MDIParent parent, Document document, ViewMan2D viewMan, Guid viewGuid, CyFormProps formProps)
            : base(parent, document, viewMan, viewGuid, formProps)
        {
        }

        /// <summary>
        /// Base MDIChild code reads this to tell plan windows from other kinds.
        /// </summary>
        protected override string ViewKind
        {
            get { return "2D"; }
        }
    }
}
