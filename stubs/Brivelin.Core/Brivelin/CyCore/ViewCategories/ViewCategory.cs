// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.ViewCategories
{
    /// <summary>A named folder of a document's views: it holds the views' ids.</summary>
    [Serializable]
    public class ViewCategory
    {
        private Guid viewCategoryGuid = Guid.NewGuid();

        public ViewCategory(string viewCategoryName)
        {
            ViewCategoryName = viewCategoryName;
            ViewGuidList = new List<Guid>();
        }

        public string ViewCategoryName { get; set; }

        public Guid ViewCategoryGuid
        {
            get { return viewCategoryGuid; }
        }

        /// <summary>The same id as ViewCategoryGuid, under the name the view model's folders use.</summary>
        public Guid CategoryGuid
        {
            get { return viewCategoryGuid; }
        }

        public List<Guid> ViewGuidList { get; private set; }
    }
}
