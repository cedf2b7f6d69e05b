// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Places an object from the clipboard or a catalogue.</summary>
    public class ToolPlaceObject : Brivelin.CyCore.Tools.Tool
    {
        public ToolPlaceObject(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText)
            : base(doc, foil, undoText)
        {
        }
    }
}
