/*
 * Edits one section's inferior purlin: whether it is created, its support height, its ground
 * distance and its cross-section size. The purlin comes from the Purlin property, which prefers
 * the object passed in and otherwise looks up the section at sectionIndex in the roof properties.
 * When neither yields a purlin, every control is disabled and UpdateDialogData does nothing.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The purlin under the jamb of one section of a roof (the section's inferior purlin): whether it is made, its place and size.</summary>
	public class JampSillInfPurlinPropertiesPage : CyUserDialogPage
	{
		private readonly object purlinProps;
		private readonly RoofStyleBaseProperties roofProps;
		private readonly int sectionIndex;
		private readonly CheckBox chkCreate;
		private readonly NumericEditor numSuppHeight;
		private readonly NumericEditor numGroundDist;
		private readonly NumericEditor numWidth;
		private readonly NumericEditor numHeight;

		public JampSillInfPurlinPropertiesPage(object purlinProps, RoofStyleBaseProperties roofProps, int sectionIndex, bool preInitialize)
		{
			this.purlinProps = purlinProps;
			this.roofProps = roofProps;
			this.sectionIndex = sectionIndex;
			this.preInitialized = preInitialize;
			// The section number in the title is one-based, so sectionIndex 0 gives the suffix 1.
			this.Text = ResourceHelper.GetString("strInferiorPurlin") + " " + (sectionIndex + 1);
			this.chkCreate = PageRows.Check(this, "pgPurlinCreate");
			this.numSuppHeight = PageRows.Number(this, "pgPurlinSuppHeight", NumericValueType.Distance);
			this.numGroundDist = PageRows.Number(this, "pgPurlinGroundDist", NumericValueType.Distance);
			this.numWidth = PageRows.Number(this, "pgPurlinWidth", NumericValueType.Distance);
			this.numHeight = PageRows.Number(this, "pgPurlinHeight", NumericValueType.Distance);
		}

		/// <summary>The purlin the page shows: the one handed in, else the section's inferior purlin.</summary>
		private TemplatePurlin Purlin
		{
			get
			{
				List<RoofSection> sections = PageRows.Sections(this.roofProps);
				// A purlinProps that is not a TemplatePurlin falls through to the section lookup,
				// and an out-of-range sectionIndex yields null rather than throwing.
				return this.purlinProps as TemplatePurlin ?? (this.sectionIndex < sections.Count ? sections[this.sectionIndex].InferiorPurlin : null);
			}
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			TemplatePurlin purlin = this.Purlin;
			// Enabling runs before the guard, so the controls follow the purlin's presence on
			// every call, even a nested one.
			foreach (Control control in this.Controls)
				control.Enabled = purlin != null;
			if (this.updatingDialogData || purlin == null)
				return UpdateDialogDataResult.None;
			this.updatingDialogData = true;
			if (updateDialogData)
			{
				// Every value is written whether or not it was edited, and Size is replaced by a
				// new Vector2 built from the width and height editors.
				purlin.ToCreate = this.chkCreate.Checked;
				purlin.SuppHeight = this.numSuppHeight.Value;
				purlin.GroundDist = this.numGroundDist.Value;
				purlin.Size = new Vector2(this.numWidth.Value, this.numHeight.Value);
			}
			else
			{
				this.chkCreate.Checked = purlin.ToCreate;
				this.numSuppHeight.Value = purlin.SuppHeight;
				this.numGroundDist.Value = purlin.GroundDist;
				// A null Size leaves the width and height editors at whatever they held before.
				if (purlin.Size != null)
				{
					this.numWidth.Value = purlin.Size.x;
					this.numHeight.Value = purlin.Size.y;
				}
				PageRows.Filled(this);
			}
			this.updatingDialogData = false;
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}
	}
}
