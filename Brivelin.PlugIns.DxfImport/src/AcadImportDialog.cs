/*
 * Shows the layers and blocks of the file being imported as checked lists, plus scaling and colour
 * options, and moves them to and from an AcadImportData. The controls are built in code at fixed
 * positions. UpdateDialogData(false), called from OnInitDialog, fills the controls from the data.
 * UpdateDialogData(true) writes the check states back by index and calls ReImport when the scaling
 * or a colour option changed.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.PlugIns.DxfImport.Entities;

namespace Brivelin.PlugIns.DxfImport
{
    /// <summary>
    /// Dialog of the CAD import: the layers and blocks to import and the import options. A change of
    /// the options that act while reading (scaling, colours) reads the file again.
    /// </summary>
    public class AcadImportDialog : CyDialog
    {
        #region Fields
        private readonly CheckedListBox mLayers;
        private readonly CheckedListBox mBlocks;
        private readonly TextBox mScaling;
        private readonly CheckBox mIgnoreColors;
        private readonly CheckBox mSwapBlackWhite;
        private readonly Label mCount;
        #endregion

        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        public AcadImportDialog(DialogCreateFlags flags)
            : base(flags)
        {
            // CheckOnClick lets a single click toggle an item's check state.
            mLayers = new CheckedListBox { Name = "clbLayers", Location = new Point(10, 10), Size = new Size(200, 150), CheckOnClick = true };
            mBlocks = new CheckedListBox { Name = "clbBlocks", Location = new Point(220, 10), Size = new Size(200, 150), CheckOnClick = true };
            mScaling = new TextBox { Name = "txtScaling", Location = new Point(10, 170), Width = 100 };
            mIgnoreColors = new CheckBox { Name = "chkIgnoreColors", Text = "Ignore colors", Location = new Point(120, 170), Width = 150 };
            mSwapBlackWhite = new CheckBox { Name = "chkSwapBlackWhite", Text = "Swap black/white", Location = new Point(280, 170), Width = 150 };
            mCount = new Label { Name = "lblCount", Location = new Point(10, 200), Width = 400 };
            Controls.AddRange(new Control[] { mLayers, mBlocks, mScaling, mIgnoreColors, mSwapBlackWhite, mCount });
            ClientSize = new Size(430, 230);
        }
        #endregion

        #region CyDialog overrides
        protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
        {
            base.OnInitDialog(sender, e);
            // Fills the controls from the data as soon as the dialog is initialised.
            UpdateDialogData(false);
        }

        /// <summary>
        /// Moves the values between the controls and the import data.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            AcadImportData data = DialogData as AcadImportData;
            // Without import data or either list, the dialog neither reads nor writes anything.
            if (data == null || data.LayerList == null || data.BlockList == null)
            {
                return UpdateDialogDataResult.None;
            }
            if (updateDialogData)
            {
                double scaling;
                bool reimport = false;
                // Only text parsed in the current culture, greater than zero and different from
                // the current scaling is taken. With scaling 1, the text "2" sets 2 and reimports,
                // while "0", "-1" or "abc" keep 1.
                if (double.TryParse(mScaling.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out scaling) && scaling > 0 && scaling != data.ImportOptions.Scaling)
                {
                    data.ImportOptions.Scaling = scaling;
                    reimport = true;
                }
                // A change to either colour option stores both options and marks the data for one
                // reimport.
                if (mIgnoreColors.Checked != data.ImportOptions.IgnoreColors || mSwapBlackWhite.Checked != data.ImportOptions.SwapBlackWhite)
                {
                    data.ImportOptions.IgnoreColors = mIgnoreColors.Checked;
                    data.ImportOptions.SwapBlackWhite = mSwapBlackWhite.Checked;
                    reimport = true;
                }
                // The items were added in LayerList and BlockList order when the dialog was
                // filled, so item i belongs to entry i; the lists must not change in between.
                for (int i = 0; i < mLayers.Items.Count; i++)
                {
                    data.LayerList[i].Selected = mLayers.GetItemChecked(i);
                }
                for (int i = 0; i < mBlocks.Items.Count; i++)
                {
                    data.BlockList[i].Selected = mBlocks.GetItemChecked(i);
                }
                // Scaling and colours are applied while the file is read, so it is read again;
                // the selections are kept.
                if (reimport)
                {
                    data.ReImport(this);
                }
            }
            else
            {
                // The lists are rebuilt from scratch, and each item is checked according to its
                // Selected flag.
                mLayers.Items.Clear();
                foreach (AcadImportLayer layer in data.LayerList)
                {
                    mLayers.Items.Add(layer, layer.Selected);
                }
                mBlocks.Items.Clear();
                foreach (AcadImportBlock block in data.BlockList)
                {
                    mBlocks.Items.Add(block, block.Selected);
                }
                mScaling.Text = data.ImportOptions.Scaling.ToString(CultureInfo.CurrentCulture);
                mIgnoreColors.Checked = data.ImportOptions.IgnoreColors;
                mSwapBlackWhite.Checked = data.ImportOptions.SwapBlackWhite;
                // Shows selected entities against all entities, e.g. "12 / 40".
                mCount.Text = string.Format("{0} / {1}", data.SelectedEntityCount, data.EntityCount);
            }
            // Both directions report None.
            return UpdateDialogDataResult.None;
        }
        #endregion
    }
}
