using System;
using System.Windows.Forms;
using System.Drawing;

namespace Brivelin.PlugIns.AcpLoader
{
    /// <summary>
    /// Listbox to show items with replaceable.
    /// </summary>
    public class ReplaceableItemsListBox : ListBox
    {
        #region Constructors

        /// <summary>
        /// Initializes ReplaceableItemsListBox.
        /// </summary>
        public ReplaceableItemsListBox()
            : base()
        {
            // OnDrawItem is only called with owner drawing; the designer sets the same mode.
            this.DrawMode = DrawMode.OwnerDrawFixed;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Occurs when the ListBox is clicked.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            IReplaceableItem repItem = this.SelectedItem as IReplaceableItem;
            // Every click on a replaceable entry starts its replacement, even on an entry that is
            // already selected. The list repaints only when ReplaceItem reports a change, so the
            // new text and colour appear.
            if (repItem != null && repItem.ReplaceItem(this, this.SelectedIndex))
            {
                this.Refresh();
            }
        }

        /// <summary>
        /// Raises the DrawItem event.
        /// </summary>
        /// <param name="e">A DrawItemEventArgs that contains the event data.</param>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Draw background and place in front.
            e.DrawBackground();

            // Based on the Index of the item to be drawn we'll fetch the correct item
            // and draw it's string at the correct location.
            if (e.Index >= 0 && e.Index < this.Items.Count)
            {
                // Entries that are not IReplaceableItem get only the background and focus
                // rectangle, no text.
                IReplaceableItem repItem = this.Items[e.Index] as IReplaceableItem;
                if (repItem != null)
                {
                    // Draw the text for the item with the proper color.
                    Brush brush = repItem.IsMissing ? Brushes.Red : Brushes.Green;
                    e.Graphics.DrawString(repItem.Text, e.Font, brush, (RectangleF)e.Bounds);
                }
            }

            // Draw focus background.
            e.DrawFocusRectangle();
        }

        #endregion
    }
}
