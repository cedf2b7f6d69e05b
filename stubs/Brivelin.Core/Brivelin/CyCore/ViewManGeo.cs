// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>A view manager of the model's geometry (plan or 3D).</summary>
    [System.Serializable]
    public abstract class ViewManGeo : ViewMan
    {
        protected ViewManGeo(Document document) : base(document)
        {
        }
    }
}
