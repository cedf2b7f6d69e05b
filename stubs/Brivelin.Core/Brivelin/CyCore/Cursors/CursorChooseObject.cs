// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Cursors
{
    /// <summary>The cursor of a tool that picks an object.</summary>
    public class CursorChooseObject : CursorStandard
    {
        public CursorChooseObject(Tool tool) : base(tool, CursorType.Standard)
        {
        }
    }
}
