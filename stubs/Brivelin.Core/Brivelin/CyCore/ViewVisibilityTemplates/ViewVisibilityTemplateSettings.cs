// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.ViewVisibilityTemplates
{
    /// <summary>The visibility templates of the views (which foils a view shows), chosen from the template tools.</summary>
    public static class ViewVisibilityTemplateSettings
    {
        /// <summary>Whether the tool is a template's: no part registers template tools, and the stand-in keeps no templates, so none is.</summary>
        public static bool IsActiveTool(Guid toolGuid)
        {
            return false;
        }

        /// <summary>The template's tool was clicked: applying templates needs the views' foil maps of the CAD engine.</summary>
        public static void OnVisibilityItemClicked(object tool)
        {
        }
    }
}
