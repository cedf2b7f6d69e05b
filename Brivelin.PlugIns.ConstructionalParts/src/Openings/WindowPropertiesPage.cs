using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: the properties of a window: its object file and hinge (its size is on the opening object page).
	/// </summary>
	public class WindowPropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for WindowPropertiesPage
		/// </summary>
		public WindowPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for WindowPropertiesPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public WindowPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = "Window";
			txtObjectFile = PageRows.Add(this, "Object file", new TextBox { Name = "txtObjectFile" });
			chkLeftHinge = PageRows.Check(this, "chkLeftHinge", "Hinged left");
		}

		readonly TextBox txtObjectFile;
		readonly CheckBox chkLeftHinge;

		/// <summary>
		/// Copies the page's values into its <see cref="BaseWindowProperties"/>, or theirs into the page.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			BaseWindowProperties props = Data as BaseWindowProperties;
			if (props == null)
				return UpdateDialogDataResult.Error;
			if (updateDialogData)
			{
				props.ObjectFile = txtObjectFile.Text;
				props.LeftHinge = chkLeftHinge.Checked;
				return UpdateDialogDataResult.DataWritten;
			}
			txtObjectFile.Text = props.ObjectFile;
			chkLeftHinge.Checked = props.LeftHinge;
			return UpdateDialogDataResult.DataRead;
		}
	}
}
