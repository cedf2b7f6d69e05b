// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>A plan (2D) view manager.</summary>
    public class ViewMan2D : ViewMan
    {
        public ViewMan2D(Document document) : base(document)
        {
        }

        /// <summary>Drawing scale denominator (100 for 1:100).</summary>
        public double Scale { get; set; } = 100;

        protected override IViewMap NewViewMap(IView view, System.Windows.Forms.Form viewForm)
        {
            return new ViewMap2D(view, this);
        }

        /// <summary>How the view represents 3D objects.</summary>
        public RepresentationFlags RepresentationFlags { get; set; } = RepresentationFlags.Contour3DObjects;
    }
}
