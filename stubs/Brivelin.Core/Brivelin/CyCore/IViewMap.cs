// Stand-in for the program's missing core framework.
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyMath;

namespace Brivelin.CyCore
{
    /// <summary>The mapping between a view's window and the model: device points to world points and back.</summary>
    public interface IViewMap
    {
        /// <summary>The view the map belongs to.</summary>
        IView View { get; }

        ViewMan ViewMan { get; }
        BView ViewFoil { get; set; }
        BFoil ActiveFoil { get; set; }
        Form ViewForm { get; }
        Control ViewControl { get; }
        Vector3 DCtoWC(Point devicePoint);
        Point WCtoDC(Vector3 worldPoint);
        void UpdateView();
        void UpdateView(ViewUpdateReason reason, IViewMap sender);
        void Print();
    }
}
