// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
    /// <summary>A page of a properties dialog that shows and edits one data object.</summary>
    public class CyDialogPage : CyPageNode
    {
        /// <summary>The data the page shows and edits (dialog data, or an object's properties).</summary>
        public CyDialogData Data { get; private set; }

        /// <summary>Set while the page moves data, so that the controls' events do not write back.</summary>
        protected bool updatingDialogData;
        /// <summary>A page built with preInitialize set has only its size and title until it is shown.</summary>
        protected bool preInitialized;
        /// <summary>The control that has the focus when the page is shown.</summary>
        protected System.Windows.Forms.Control initiallyFocusedControl;
        protected Size preInitSize;
        protected string preInitText;

        /// <summary>The page's title: a page made with preInitialize has the one read from its resources until it is built.</summary>
        public override string Text
        {
            get { return preInitialized ? preInitText : base.Text; }
            set { base.Text = value; }
        }

        /// <summary>The size the page is laid out for: a page made with preInitialize has the one read from its resources.</summary>
        internal Size LaidOutSize
        {
            get { return preInitialized ? preInitSize : Size; }
        }

        public Image TreeImage { get; set; }

        public Image ListImage { get; set; }

        /// <summary>Raised when the page's data changed.</summary>
        public event EventHandler<CyDialogChangeEventArgs> DialogPageChanged;

        /// <summary>Raised when a value changed that the preview does not show.</summary>
        public event EventHandler NonVisualParamChanged;

        /// <summary>The data the page shows and edits.</summary>
        public void SetDataReference(CyDialogData data)
        {
            Data = data;
        }

        /// <summary>Builds the controls of a page that was made with preInitialize (only its size and title).</summary>
        public virtual void PostInitialize()
        {
            preInitialized = false;
        }

        /// <summary>Fills the page from its data (the dialog calls this when it shows the page).</summary>
        public void InitDialogPage()
        {
            if (preInitialized)
                PostInitialize();
            if (Data != null)
                Data.UpdateDialog += OnDataUpdateDialog;
            OnInitDialogPage(this, new CyInitDialogEventArgs());
        }

        /// <summary>The data changed underneath the dialog (another page changed it): the page shows it anew.</summary>
        private void OnDataUpdateDialog(object sender, EventArgs e)
        {
            UpdateDialogData(false);
        }

        protected virtual void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            UpdateDialogData(false);
        }

        /// <summary>With updateDialogData the page's values go into the data, else the data's into the page.</summary>
        protected virtual UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            return UpdateDialogDataResult.None;
        }

        /// <summary>Takes the page's values into its data.</summary>
        public UpdateDialogDataResult ApplyDialogData()
        {
            return UpdateDialogData(true);
        }

        /// <summary>Tells the page that its container shows it (before, then after).</summary>
        internal void ActivatePage(CyDialogPageContainer container)
        {
            CyPageSelectionEventArgs args = new CyPageSelectionEventArgs { CurPageNode = this };
            OnPageActivating(container, args);
            OnPageActivated(container, args);
        }

        /// <summary>Tells the page that its dialog closes: finishing before the data are taken (it may cancel), finished after.</summary>
        internal void FinishDialogPage(CyFinishDialogEventArgs e, bool finished)
        {
            if (finished)
            {
                if (Data != null)
                    Data.UpdateDialog -= OnDataUpdateDialog;
                OnFinishedDialogPage(this, e);
            }
            else
                OnFinishingDialogPage(this, e);
        }

        /// <summary>The page's data changed (a control changed it, or the page tells why in <see cref="CyDialogChangeEventArgs"/>).</summary>
        protected virtual void OnDialogPageChanged(object sender, EventArgs e)
        {
            DialogPageChanged?.Invoke(sender, e as CyDialogChangeEventArgs ?? new CyDialogChangeEventArgs(DialogChangeReason.DataChanged, e));
        }

        /// <summary>Called when the dialog that shows the page is closed.</summary>
        protected virtual void OnFinishedDialogPage(object sender, CyFinishDialogEventArgs e)
        {
        }

        /// <summary>Called before the page is shown.</summary>
        public virtual void OnPageActivating(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
        {
        }

        /// <summary>Called when the dialog is about to close, before the data are applied.</summary>
        protected virtual void OnFinishingDialogPage(object sender, CyFinishDialogEventArgs e)
        {
        }

        /// <summary>Called when the page is shown in its container.</summary>
        public virtual void OnPageActivated(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
        {
        }

        protected virtual void OnNonVisualParamChanged(object sender, EventArgs e)
        {
            NonVisualParamChanged?.Invoke(sender, e);
        }

        /// <summary>The material of the data changed: a change the preview shows.</summary>
        protected virtual void OnMaterialChanged(object sender, EventArgs e)
        {
            OnVisualParamChanged(sender, e);
        }

        /// <summary>The texture placement of the data changed: a change the preview shows.</summary>
        protected virtual void OnTextureTransformed(object sender, EventArgs e)
        {
            OnVisualParamChanged(sender, e);
        }

        /// <summary>A part of a visual value changed: a change the preview shows.</summary>
        protected virtual void OnVisualMediumSubParamChanged(object sender, EventArgs e)
        {
            OnVisualParamChanged(sender, e);
        }

        /// <summary>The page's node in its dialog (the page itself; its container holds the dialog's pages).</summary>
        public CyPageNode PageNode
        {
            get { return this; }
        }

        /// <summary>A control of the page is changing a value.</summary>
        protected virtual void OnDialogPageChanging(object sender, EventArgs e)
        {
        }

        /// <summary>A value changed that the preview shows.</summary>
        protected virtual void OnVisualParamChanged(object sender, EventArgs e)
        {
            OnDialogPageChanged(sender, e);
        }
    }
}
