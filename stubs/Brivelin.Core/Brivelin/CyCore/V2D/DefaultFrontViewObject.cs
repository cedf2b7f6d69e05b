// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyCore.V2D
{
    /// <summary>A front view object drawn from its display list.</summary>
    public class DefaultFrontViewObject : IFrontViewRepresentable
    {
        public DefaultFrontViewObject(Document document)
        {
            Document = document;
        }

        public Document Document { get; private set; }

        public List<FrontViewDisplayItem> DisplayList { get; set; } = new List<FrontViewDisplayItem>();
    }
}
