// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>The view manager of a section view.</summary>
    public class ViewManSection : ViewMan2D
    {
        public ViewManSection(Document document) : base(document)
        {
        }
    }
}
