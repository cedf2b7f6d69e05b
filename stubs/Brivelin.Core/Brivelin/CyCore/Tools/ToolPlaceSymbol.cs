// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Places a symbol: the point handed by the view becomes its position, and it is inserted into the foil.</summary>
    public class ToolPlaceSymbol : Tool
    {
        private readonly BSymbol m_symbol;

        public ToolPlaceSymbol(BSymbol symbol, Document doc, BFoil foil, string undoText, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, null, exclusiveMode)
        {
            m_symbol = symbol;
        }

        protected override Result TransferPoint(Vector3 point)
        {
            m_symbol.Position = new Vector3(point);
            Document.Insert(m_symbol, Foil, Document.UndoMode.Standard);
            // Its one step is done: the tool ends (a finished tool stays otherwise).
            document.ToolStack.Pop(Result.Finished);
            return Result.Finished;
        }
    }
}
