// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.V2D
{
    /// <summary>One 2D object of a front view's display list.</summary>
    public class FrontViewDisplayItem
    {
        public FrontViewDisplayItem(V2DObject displayObject, bool isSelected)
        {
            DisplayObject = displayObject;
            IsSelected = isSelected;
        }

        public V2DObject DisplayObject { get; private set; }

        public bool IsSelected { get; private set; }
    }
}
