// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>The view manager of a pure 2D drawing view.</summary>
    [System.Serializable]
    public class ViewManGraphics : ViewMan2D
    {
        public ViewManGraphics(Document document) : base(document)
        {
        }

        /// <summary>A view manager whose drawing is placed by the matrix.</summary>
        public ViewManGraphics(Document document, Brivelin.CyMath.Matrix4 transformation) : this(document)
        {
            Transformation = transformation;
        }

        /// <summary>Where the drawing of the view lies in the model.</summary>
        public Brivelin.CyMath.Matrix4 Transformation { get; private set; }

    }
}
