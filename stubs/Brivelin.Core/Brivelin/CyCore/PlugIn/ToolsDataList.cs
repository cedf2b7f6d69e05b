// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>List of tool descriptions, also looked up by tool id.</summary>
    public class ToolsDataList : List<ToolsData>
    {
        public ToolsDataList()
        {
        }

        public ToolsDataList(int capacity) : base(capacity)
        {
        }

        /// <summary>The tool of the given id, or null.</summary>
        public ToolsData this[Guid toolID]
        {
            get { return Find(t => t.ToolID == toolID); }
        }
    }
}
