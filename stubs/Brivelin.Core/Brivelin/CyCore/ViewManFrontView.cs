// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>A front view manager: a 2D view of the model from the front.</summary>
    [System.Serializable]
    public class ViewManFrontView : ViewMan2D
    {
        public ViewManFrontView(Document document) : base(document)
        {
        }
    }
}
