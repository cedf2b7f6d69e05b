// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Text
{
    /// <summary>
    /// Places texts of the registered text properties (their text and font): a text at the point taken, a label at its
    /// second point with a leader line from its first. It goes on with the next text.
    /// </summary>
    public class TextPlaceTool : Brivelin.CyCore.Tools.Tool
    {
        private readonly IView m_view;

        public TextPlaceTool(IView view, bool label)
            : base(view.Document, view.ActiveFoil, label ? "Label" : "Text")
        {
            m_view = view;
            Label = label;
        }

        /// <summary>Whether the tool places labels (a text with a leader line) instead of texts.</summary>
        public bool Label { get; private set; }

        /// <summary>The registered properties of texts; made and registered on first use.</summary>
        public static TextProperties CurrentProperties
        {
            get
            {
                TextProperties properties = Application.BaseProps.FindBaseProperties(typeof(BText), 0) as TextProperties;
                if (properties == null)
                {
                    properties = new TextProperties(typeof(BText));
                    Application.BasePropertiesObjects.Add(properties);
                }
                return properties;
            }
        }

        /// <summary>A text goes in at its point; a label at its second point with the leader line, as one undo entry.</summary>
        protected override Result TransferPoint(Vector3 point)
        {
            if (Label && Points.Count < 2)
                return Result.Continue;
            var text = new BText(Document, m_view, false, point, (TextProperties)CurrentProperties.Clone(), false);
            if (!Label)
            {
                Document.Insert(text, Foil, Document.UndoMode.Standard);
                return Result.CompleteNew;
            }
            var leader = new Graphics2D.BaseLine(Document, false, Points[0], point, new Graphics2D.Line2DProperties(typeof(Graphics2D.BaseLine)), true);
            Document.Insert(new IBaseObject[] { leader, text }, Foil, Document.UndoMode.Standard);
            return Result.CompleteNew;
        }
    }
}
