// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Text;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The label of a height point (its height as text), a child of the point.</summary>
    [Serializable]
    public class BHeightPointText : BText
    {
        protected BHeightPointText(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public BHeightPointText(Document document, TerrainFormHeightPoint heightPoint, IView view, TextProperties textProps)
        {
            Document = document;
            TextProps = new TextProperties(textProps);
            TextProps.Text = textProps.Text;
            heightPoint.BaseObjectList.Add(this);
            RebuildText();
        }

        public TextProperties TextProps { get; private set; }

        /// <summary>The text shown: the label's text.</summary>
        public string Text { get; private set; }

        /// <summary>Takes the text from the label's properties.</summary>
        public void RebuildText()
        {
            Text = TextProps.Text;
        }
    }
}
