// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyCore
{
    /// <summary>The view map of a 3D view: its panel and display settings (rendering needs the CAD engine).</summary>
    public class ViewMap3D : ViewMap
    {
        public ViewMap3D(IView view, ViewMan viewMan, Form viewForm) : base(view, viewMan, viewForm)
        {
        }

        public bool IsOrtho { get; set; }
        public bool InternalLightsOn { get; set; }

        private readonly System.Collections.Generic.List<Brivelin.CyVisu.Public.ISceneNode> visuObjects = new System.Collections.Generic.List<Brivelin.CyVisu.Public.ISceneNode>();

        /// <summary>The extra 3D objects shown in the view (a tool's cursor ...).</summary>
        public System.Collections.Generic.List<Brivelin.CyVisu.Public.ISceneNode> VisuObjects
        {
            get { return visuObjects; }
        }

        public void AddVisuObject(Brivelin.CyVisu.Public.ISceneNode node)
        {
            if (!visuObjects.Contains(node))
                visuObjects.Add(node);
        }
    }
}
