// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>A view of a document (2D or 3D); handed to tool and menu handlers.</summary>
    public interface IView
    {
        Document Document { get; }

        IViewMap ViewMap { get; }

        Guid ViewGuid { get; }

        string ViewName { get; set; }

        /// <summary>The foils the view shows.</summary>
        FoilMap FoilMap { get; }

        /// <summary>True for a view that draws the model (2D and 3D views).</summary>
        bool IsGraphicView { get; }

        /// <summary>The foil that new elements drawn in this view go into.</summary>
        BFoil ActiveFoil { get; }

        /// <summary>The view's timer (moves and sizes by dragging run on it).</summary>
        System.Windows.Forms.Timer FormTimer { get; }

        /// <summary>Gives the view map the view hands its input to, in place of its own.</summary>
        ViewMapHookDelegate ViewMapHook { set; }
    }
}
