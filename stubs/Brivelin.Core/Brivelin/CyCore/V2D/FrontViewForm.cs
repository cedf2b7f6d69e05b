// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyUtil.Collections;

namespace Brivelin.CyCore.V2D
{
    /// <summary>
    /// The front view: a plain panel that holds the objects inserted into it (drawing them is the
    /// CAD engine's work, which the stand-in leaves out).
    /// </summary>
    public class FrontViewForm : UserControl
    {
        public BFoil ActiveFoil { get; set; }

        public Document Document { get; set; }

        public IViewMap ViewMap { get; set; }

        public string ViewName { get; set; }

        /// <summary>The objects shown.</summary>
        public BaseList<IFrontViewRepresentable> FrontViewObjects { get; } = new BaseList<IFrontViewRepresentable>();

        /// <summary>Shows <paramref name="objects"/>, after the ones shown so far unless <paramref name="clear"/>.</summary>
        public void Insert(BaseList<IFrontViewRepresentable> objects, bool clear)
        {
            if (clear)
                FrontViewObjects.Clear();
            FrontViewObjects.AddRange(objects);
            Invalidate();
        }
    }
}
