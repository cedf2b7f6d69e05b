// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyCore
{
    /// <summary>The foils a view shows: those of its document that its view manager does not exclude.</summary>
    public class FoilMap
    {
        public FoilMap(IView view)
        {
            ViewFoils = new List<BFoil>();
            if (view == null || view.Document == null || view.ViewMap == null)
                return;
            foreach (IBaseObject baseObject in view.Document.GetAllObjects(view.Document.DocumentGroup))
            {
                var foil = baseObject as BFoil;
                if (foil != null && !(foil is BView) && !(foil is BFoilShell) && !view.ViewMap.ViewMan.ViewVisibilities.ExcludedFoils.Contains(foil))
                    ViewFoils.Add(foil);
            }
        }

        public List<BFoil> ViewFoils { get; private set; }
    }
}
