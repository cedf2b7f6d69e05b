// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.ViewVisibilityTemplates
{
    /// <summary>The visibility templates of the views (which foils a view shows), chosen from the template tools.</summary>
    public static class ViewVisibilityTemplateSettings
    {
        private static readonly HashSet<Guid> s_toolGuids = new HashSet<Guid>();

        /// <summary>Registers the tool of a template.</summary>
        public static void RegisterTool(Guid toolGuid)
        {
            s_toolGuids.Add(toolGuid);
        }

        public static bool IsActiveTool(Guid toolGuid)
        {
            return s_toolGuids.Contains(toolGuid);
        }

        /// <summary>The template's tool was clicked: applying templates needs the views' foil maps of the CAD engine.</summary>
        public static void OnVisibilityItemClicked(object tool)
        {
        }
    }
}
