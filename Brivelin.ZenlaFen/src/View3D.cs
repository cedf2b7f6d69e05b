/*
 * A 3D view window for a document; both constructors pass straight to the MDIChild base, and the
 * short form supplies an empty Guid and null form properties.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.ZenlaFen
{
    /// <summary>A 3D view of a document.</summary>
    public class View3D : MDIChild
    {
        public View3D(MDIParent parent, Document document, ViewMan3D viewMan)
            : base(parent, document, viewMan, Guid.Empty, null)
        {
        }

        public View3D(MDIParent parent, Document document, ViewMan3D viewMan, Guid viewGuid, CyFormProps formProps)
            : base(parent, document, viewMan, viewGuid, formProps)
        {
        }

        /// <summary>
        /// Reports "3D"; View3DFullscreen inherits this value unchanged.
        /// </summary>
        protected override string ViewKind
        {
            get { return "3D"; }
        }
    }
}
