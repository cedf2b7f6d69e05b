// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>A tool that edits objects: shown in the edit tools and the edit context menu for the types of its filter.</summary>
    public class EditToolsData : ToolsData
    {
        public EditToolsData(Guid toolGuid) : base(toolGuid)
        {
        }

        /// <summary>The object types the tool edits.</summary>
        public ObjectTypeFilter TypeFilter { get; } = new ObjectTypeFilter();

        /// <summary>Whether the tool works in plan (2D) views only.</summary>
        public bool SupportView2DOnly { get; set; }
    }
}
