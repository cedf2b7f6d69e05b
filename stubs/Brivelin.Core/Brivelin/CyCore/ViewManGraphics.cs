// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>The view manager of a pure 2D drawing view.</summary>
    public class ViewManGraphics : ViewMan2D
    {
        public ViewManGraphics(Document document) : base(document)
        {
        }
    }
}
