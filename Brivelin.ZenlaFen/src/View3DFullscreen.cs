/*
 * A borderless 3D window with manual start position that closes itself on Escape; it reuses View3D
 * and changes only how the form looks and handles keys.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyCore;

namespace Brivelin.ZenlaFen
{
    /// <summary>A 3D view that covers the screen (a walkthrough); Escape closes it.</summary>
    public class View3DFullscreen : View3D
    {
        public View3DFullscreen(MDIParent parent, Document document, ViewMan3D viewMan)
            : base(null, document, viewMan, Guid.Empty, null)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            // KeyPreview routes key presses to the form before its controls, so Escape works
            // whichever control has focus.
            KeyPreview = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
            // The base handler still runs after Close, so KeyDown subscribers also see Escape.
            base.OnKeyDown(e);
        }
    }
}
