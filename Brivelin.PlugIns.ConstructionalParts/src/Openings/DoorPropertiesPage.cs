using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: the properties of a door: its frame, rebate, overlap, reveal and hinge (its size is on the opening object page).
	/// </summary>
	public class DoorPropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for DoorPropertiesPage
		/// </summary>
		public DoorPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for DoorPropertiesPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public DoorPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = "Door";
			cboFrameType = PageRows.Choice(this, "cboFrameType", "Frame", typeof(DoorFrameType));
			edtFrameWidth = PageRows.Number(this, "edtFrameWidth", "Frame width");
			edtFrameDepth = PageRows.Number(this, "edtFrameDepth", "Frame depth");
			edtDoorRebate = PageRows.Number(this, "edtDoorRebate", "Rebate");
			edtDoorOverlap = PageRows.Number(this, "edtDoorOverlap", "Overlap");
			edtRevealDepth = PageRows.Number(this, "edtRevealDepth", "Reveal depth");
			chkLeftHinge = PageRows.Check(this, "chkLeftHinge", "Hinged left");
		}

		readonly ComboBox cboFrameType;
		readonly NumericEditor edtFrameWidth;
		readonly NumericEditor edtFrameDepth;
		readonly NumericEditor edtDoorRebate;
		readonly NumericEditor edtDoorOverlap;
		readonly NumericEditor edtRevealDepth;
		readonly CheckBox chkLeftHinge;

		/// <summary>
		/// Copies the page's values into its <see cref="BaseDoorProperties"/>, or theirs into the page.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			BaseDoorProperties props = Data as BaseDoorProperties;
			if (props == null)
				return UpdateDialogDataResult.Error;
			if (updateDialogData)
			{
				props.FrameType = (DoorFrameType)cboFrameType.SelectedItem;
				props.FrameWidth = edtFrameWidth.Value;
				props.FrameDepth = edtFrameDepth.Value;
				props.DoorRebate = edtDoorRebate.Value;
				props.DoorOverlap = edtDoorOverlap.Value;
				props.RevealDepth = edtRevealDepth.Value;
				props.LeftHinge = chkLeftHinge.Checked;
				return UpdateDialogDataResult.DataWritten;
			}
			cboFrameType.SelectedItem = props.FrameType;
			edtFrameWidth.Value = props.FrameWidth;
			edtFrameDepth.Value = props.FrameDepth;
			edtDoorRebate.Value = props.DoorRebate;
			edtDoorOverlap.Value = props.DoorOverlap;
			edtRevealDepth.Value = props.RevealDepth;
			chkLeftHinge.Checked = props.LeftHinge;
			return UpdateDialogDataResult.DataRead;
		}
	}
}
