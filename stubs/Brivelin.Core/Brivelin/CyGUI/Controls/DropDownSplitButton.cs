// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>A button that opens a drop-down holding a control.</summary>
	public class DropDownSplitButton : Button
	{
		protected DropDownControlContainer controlContainer;

		/// <summary>The drop-down shown under the button.</summary>
		public DropDownControlContainer ControlContainer
		{
			get { return controlContainer; }
			set { controlContainer = value; }
		}

		/// <summary>Whether the button has a separate arrow part.</summary>
		public bool SplitButton { get; set; }

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			ShowDropDown();
		}

		/// <summary>Opens the drop-down under the button.</summary>
		protected virtual void ShowDropDown()
		{
			if (controlContainer != null)
				controlContainer.Show(this, new Point(0, Height));
		}
	}
}
