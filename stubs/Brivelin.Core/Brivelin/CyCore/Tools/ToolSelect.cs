// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>The selection tool.</summary>
    public class ToolSelect : Brivelin.CyCore.Tools.Tool
    {
        private static readonly Brivelin.CyCore.Collections.SelectionCollList s_currentSelection = new Brivelin.CyCore.Collections.SelectionCollList();

        /// <summary>What the selection tool has selected.</summary>
        /// <summary>The objects found at the last pick, which repeated picks step through.</summary>
        public static System.Collections.Generic.List<Brivelin.CyCore.IBaseObject> FoundSelection { get; } = new System.Collections.Generic.List<Brivelin.CyCore.IBaseObject>();

        /// <summary>The position in <see cref="FoundSelection"/> of the object picked last.</summary>
        public static int Index { get; set; }

        public static System.Collections.IList CurrentSelection
        {
            get { return s_currentSelection; }
        }

        public ToolSelect(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }

        private bool m_adding;

        /// <summary>
        /// Selects the object under the point, the nearest of those the view picks there (they are kept in
        /// <see cref="FoundSelection"/>, a group's member as its group; a click on the same ones again selects the next); with Ctrl it is
        /// added to the selection. A point on no object clears the selection.
        /// </summary>
        protected override Result TransferPoint(Vector3 point)
        {
            bool add = m_adding || (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control;
            m_adding = false;
            var picked = new SelectionList();
            var viewMap = currentViewMap as ViewMap2D;
            if (viewMap != null)
                viewMap.SelectByPoint(point, picked);
            var found = new System.Collections.Generic.List<IBaseObject>();
            foreach (Selection selection in picked)
            {
                // A member of a group is picked as its (outermost) group; a foil is no such group.
                IBaseObject hit = selection.BaseObject;
                while (hit.Parent is BGroup && !(hit.Parent is BFoil))
                    hit = hit.Parent;
                if (!found.Contains(hit))
                    found.Add(hit);
            }
            // A pick of the same objects again (a click where the last was) selects the next of them.
            Index = !add && found.Count > 0 && System.Linq.Enumerable.SequenceEqual(found, FoundSelection) ? (Index + 1) % found.Count : 0;
            FoundSelection.Clear();
            FoundSelection.AddRange(found);
            if (FoundSelection.Count > 0)
                document.Select(FoundSelection[Index], add);
            else if (!add)
                document.ClearSelection();
            return Result.CompleteNew;
        }

        /// <summary>Ctrl pressed in the view: the next click adds to the selection.</summary>
        public override Result OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e, IViewMapGeo viewMap)
        {
            m_adding = e.Control;
            return Result.Continue;
        }
    }
}
