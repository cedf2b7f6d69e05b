// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyMath;
using Cursor = Brivelin.CyCore.Cursors.Cursor;
using System;

namespace Brivelin.CyCore.Tools
{
    /// <summary>
    /// A tool that needs one point. The user may switch the point the cursor is held at between
    /// the tool's offsets (ToggleOffsets); the current one is added to the point taken.
    /// </summary>
    public abstract class ToolOnePoint : Tool
    {
        private int m_toggleIndex = -1;

        /// <summary>A tool handed no cursor gets the standard cross-hair cursor.</summary>
        protected ToolOnePoint(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            this.cursor = this.cursor ?? new Brivelin.CyCore.Cursors.CursorStandard(this, Brivelin.CyCore.Cursors.CursorStandard.CursorType.Crosshair);
        }

        protected ToolOnePoint(Document doc, BFoil foil, string undoText, Cursor cursor)
            : base(doc, foil, undoText, cursor)
        {
            this.cursor = this.cursor ?? new Brivelin.CyCore.Cursors.CursorStandard(this, Brivelin.CyCore.Cursors.CursorStandard.CursorType.Crosshair);
        }

        protected ToolOnePoint(Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }

        /// <summary>The offset the cursor is held at: none until the user switches to one.</summary>
        public override Vector3 ToggleOffset
        {
            get { return m_toggleIndex >= 0 && m_toggleIndex < toggleOffsets.Count ? toggleOffsets[m_toggleIndex] : new Vector3(); }
        }

        /// <summary>Switches to the next offset (after the last one, back to none).</summary>
        public void NextToggleOffset()
        {
            m_toggleIndex = m_toggleIndex + 1 < toggleOffsets.Count ? m_toggleIndex + 1 : -1;
        }

        protected override Result TransferPoint(Vector3 point)
        {
            return Result.Finished;
        }

        /// <summary>Goes back to no offset (the point itself).</summary>
        public virtual void ResetToggleOffsets()
        {
            m_toggleIndex = -1;
        }

        /// <summary>The modifications the offsets are taken for.</summary>
        protected Modifications MODIFICATIONS_ALL = Modifications.ALL_GEOMETRY_MODIFICATIONS;
    }
}
