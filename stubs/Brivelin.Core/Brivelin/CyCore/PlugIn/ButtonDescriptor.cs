// Stand-in for the program's missing core framework.
using System;
using System.Drawing;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>A temporary button that a running tool adds to the "How" toolbar.</summary>
    public class ButtonDescriptor
    {
        public ButtonDescriptor(Guid buttonGuid, ButtonType buttonType, Image buttonImage, string toolTip, ButtonClickEventHandler clickHandler)
        {
            ButtonGuid = buttonGuid;
            ButtonType = buttonType;
            ButtonImage = buttonImage;
            ToolTip = toolTip;
            ClickHandler = clickHandler;
        }

        public Guid ButtonGuid { get; }
        public ButtonType ButtonType { get; }
        public Image ButtonImage { get; }
        public string ToolTip { get; }
        public ButtonClickEventHandler ClickHandler { get; }
    }
}
