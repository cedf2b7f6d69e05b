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
    }
}
