// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;
using Brivelin.CyPlugIn;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>A plug-in's tool category: its image list, caption and tools.</summary>
    public class CategoryToolsData
    {
        public CategoryToolsData()
        {
        }

        public CategoryToolsData(Guid categoryID)
        {
            CategoryID = categoryID;
        }

        public Guid CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string CategoryDescription { get; set; }
        public string CategoryToolTipText { get; set; }
        public int CategoryImageIndex { get; set; }
        public ImageList CategoryAndToolsImageList { get; set; }
        public ToolsDataList CategoryTools { get; set; } = new ToolsDataList();
        public IPlugIn CategoryPlugIn { get; set; }

        /// <summary>True when the category's tools need an open document.</summary>
        public bool DocumentRelated { get; set; } = true;
        public ToolClickEventHandler CategoryToolClickHandler { get; set; }
        public ToolRightClickEventHandler CategoryToolRightClickHandler { get; set; }
    }
}
