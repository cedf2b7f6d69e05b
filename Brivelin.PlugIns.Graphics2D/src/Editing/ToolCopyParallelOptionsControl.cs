/*
 * Lets the user edit the three settings of the parallel copy tool: number of copies (0 to 1000),
 * distance, and distance increase. The editors show the values from the shared options object when
 * they are built. Any change in one editor writes all three values straight back to that object.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.Graphics2D.Editing
{
	/// <summary>
	/// Shows and edits the options of the parallel copy tool.
	/// </summary>
	public class ToolCopyParallelOptionsControl : ToolOptionsControl
	{
		/// <summary>
		/// Shared with the tool; it is edited in place, never replaced.
		/// </summary>
		private readonly ToolCopyParallelOptions options;
		private readonly NumericUpDown numNumberOfCopies;
		private readonly NumericEditor numDistance;
		private readonly NumericEditor numIncreaseDistance;

		public ToolCopyParallelOptionsControl(Tool parentTool, ToolCopyParallelOptions options) : base(parentTool)
		{
			this.options = options;
			numNumberOfCopies = new NumericUpDown { Minimum = 0, Maximum = 1000, Value = options.NumberOfCopies, Dock = DockStyle.Top };
			numDistance = new NumericEditor { Value = options.Distance, Dock = DockStyle.Top };
			numIncreaseDistance = new NumericEditor { Value = options.IncreaseDistance, Dock = DockStyle.Top };
			// All three editors share one handler, which rewrites every option, not just the one
			// that changed.
			numNumberOfCopies.ValueChanged += OnValueChanged;
			numDistance.ValueChanged += OnValueChanged;
			numIncreaseDistance.ValueChanged += OnValueChanged;
			// With DockStyle.Top, the control added last is docked at the top. Adding them in
			// reverse order shows the number of copies first, then distance, then increase.
			Controls.Add(numIncreaseDistance);
			Controls.Add(numDistance);
			Controls.Add(numNumberOfCopies);
		}

		private void OnValueChanged(object sender, EventArgs e)
		{
			// NumericUpDown.Value is a decimal; the cast drops any fraction.
			options.NumberOfCopies = (int)numNumberOfCopies.Value;
			options.Distance = numDistance.Value;
			options.IncreaseDistance = numIncreaseDistance.Value;
		}
	}
}
