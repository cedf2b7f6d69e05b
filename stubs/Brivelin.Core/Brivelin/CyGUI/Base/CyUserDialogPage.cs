// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyGUI.Base
{
    /// <summary>A page that a plug-in adds to a dialog.</summary>
    public class CyUserDialogPage : CyDialogPage
    {
        public CyUserDialogPage()
        {
        }

        /// <summary>A page whose controls are made later (PostInitialize) when the flag says so.</summary>
        public CyUserDialogPage(bool preInitialize)
        {
            preInitialized = preInitialize;
        }

        /// <summary>A value of a part that the preview shows changed.</summary>
        protected virtual void OnVisualSubParamChanged(object sender, System.EventArgs e)
        {
            OnVisualParamChanged(sender, e);
        }
    }
}
