// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;

namespace Brivelin.CyAEC.Elements.Ceiling
{
    /// <summary>A tool that places an element (hole) into a ceiling.</summary>
    public abstract class CeilingElementTool : ToolPointsBase
    {
        protected CeilingElementTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, int numberOfPoints)
            : base(doc, foil, undoText, cursor, exclusiveMode, numberOfPoints)
        {
        }

        /// <summary>Rebuilds the cursor from the element placed.</summary>
        protected virtual void UpdateCursor()
        {
        }

        /// <summary>Rebuilds the cursor's 3D lines from the element placed.</summary>
        protected virtual void UpdateCursor3D()
        {
        }

        public virtual dynamic CursoringObject { get; set; }

        public virtual dynamic InsertionCeiling { get; set; }

        /// <summary>The element shown at the cursor before it is placed.</summary>
        protected dynamic cursoringObject;

        /// <summary>The ceiling the element is placed into.</summary>
        protected dynamic insertionCeiling;

        /// <summary>Called when the element's position starts or stops changing.</summary>
        protected virtual void OnChangingPosition(bool changing)
        {
        }
    }
}
