using System;
using System.Drawing;
using System.Windows.Forms;

namespace DortaRo.Elements.Pages
{
    /// <summary>
    /// Lays out the dialog pages of the roof construction extras: one row a value, its label on the left and its
    /// editor right of it, each row below the one before.
    /// </summary>
    internal static class PageRows
    {
        /// <summary>Adds the label and the editor as the page's next row; returns the editor.</summary>
        public static T Add<T>(Control page, string label, T editor) where T : Control
        {
            int top = 12 + page.Controls.Count / 2 * 28;
            page.Controls.Add(new Label { Text = label, Location = new Point(12, top + 3), Size = new Size(140, 20) });
            editor.Location = new Point(160, top);
            editor.Size = new Size(110, 20);
            page.Controls.Add(editor);
            return editor;
        }

        /// <summary>An editor of a length or number with the decimals given.</summary>
        public static NumericUpDown Number(string name, int decimals)
        {
            return new NumericUpDown { Name = name, DecimalPlaces = decimals, Minimum = -100000, Maximum = 100000, Increment = decimals == 0 ? 1m : 0.01m };
        }

        /// <summary>Shows the value in the editor (within its range).</summary>
        public static void Show(NumericUpDown editor, double value)
        {
            editor.Value = Math.Max(editor.Minimum, Math.Min(editor.Maximum, (decimal)value));
        }
    }
}
