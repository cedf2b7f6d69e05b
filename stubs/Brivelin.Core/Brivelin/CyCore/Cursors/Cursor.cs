// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Cursors
{
    /// <summary>The cursor a tool shows in the views: lines in model units around the pointer.</summary>
    public class Cursor
    {
        private readonly List<Line3> m_lines3D = new List<Line3>();

        /// <summary>The cursor's lines, relative to the pointer.</summary>
        public List<Line3> Lines3D
        {
            get { return m_lines3D; }
        }

        public void Lines3DAddLine(Line3 line)
        {
            m_lines3D.Add(line);
        }
    }
}
