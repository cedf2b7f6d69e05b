// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The text of a window sill shown in the plan.</summary>
    public class BSillText : AECElement
    {
        public BSillText()
        {
        }

        /// <summary>The sill text of the window, shown in the view with the text properties.</summary>
        public BSillText(Document doc, BaseOpening window, IView view, object textProperties) : base(doc)
        {
            Window = window;
            View = view;
            TextProps = textProperties;
        }

        public BaseOpening Window { get; set; }

        public IView View { get; set; }


    public virtual dynamic TextProps { get; set; }

    public virtual dynamic ChildTextProps { get; set; }

    public virtual dynamic RebuildText(params object[] args)
    {
        return null;
    }
    }
}
