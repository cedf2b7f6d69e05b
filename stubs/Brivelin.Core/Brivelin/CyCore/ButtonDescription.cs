// Stand-in for the program's missing core framework.
using System;
using System.Drawing;

namespace Brivelin.CyCore
{
    /// <summary>The toolbar button of a custom task: its key and image.</summary>
    public class ButtonDescription
    {
        public ButtonDescription(Guid buttonGuid, Image buttonImage)
        {
            ButtonGuid = buttonGuid;
            ButtonImage = buttonImage;
        }

        public Guid ButtonGuid { get; private set; }

        public Image ButtonImage { get; set; }
    }
}
