/*
 * Binds a pitch and an overhang editor for each dormer side to the first crease of that side's
 * section. Side i uses section i + 1, so section 0 is skipped, and a side without such a crease
 * has its editors disabled. Writing stores only the values for which PageRows.Changed is true.
 * After the page is filled, PageRows.Filled is called once for the whole page.
 */
using System.Collections.Generic;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.RoofConstruction.Dormers
{
	/// <summary>
	/// The wings of a dormer whose kind page the plug-in adds beside its front section's page (triangular,
	/// trapezoidal, arc, eyebrow): the pitch and overhang of its left and right section.
	/// </summary>
	public class DormerWingsPage : CyUserDialogPage
	{
		private readonly NumericEditor[] numPitches;
		private readonly NumericEditor[] numOverhangs;

		public DormerWingsPage()
		{
			this.Text = ResourceHelper.GetString("DormerWings");
			this.numPitches = new NumericEditor[2];
			this.numOverhangs = new NumericEditor[2];
			string[] sides = { "DormerLeft", "DormerRight" };
			for (int i = 0; i < 2; i++)
			{
				this.numPitches[i] = PageRows.Number(this, "pgPitch", NumericValueType.Angle, sides[i]);
				this.numOverhangs[i] = PageRows.Number(this, "pgOverhang", NumericValueType.Distance, sides[i]);
			}
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			List<RoofSection> sections = PageRows.Sections(this.Data);
			if (this.updatingDialogData || this.Data == null)
				return UpdateDialogDataResult.None;
			this.updatingDialogData = true;
			for (int i = 0; i < 2; i++)
			{
				// With three sections, left reads sections[1] and right reads sections[2]. With
				// two sections, the right side finds no section and is disabled. A section with no
				// creases also disables its side.
				RoofCrease crease = i + 1 < sections.Count && sections[i + 1].RoofCreases.Count > 0 ? sections[i + 1].RoofCreases[0] : null;
				this.numPitches[i].Enabled = this.numOverhangs[i].Enabled = crease != null;
				if (crease == null)
					continue;
				if (updateDialogData)
				{
					// Editors that are not reported as changed leave the crease's pitch or
					// overhang as it was.
					if (PageRows.Changed(this.numPitches[i]))
						crease.Pitch = this.numPitches[i].Value;
					if (PageRows.Changed(this.numOverhangs[i]))
						crease.Overhang = this.numOverhangs[i].Value;
				}
				else
				{
					this.numPitches[i].Value = crease.Pitch;
					this.numOverhangs[i].Value = crease.Overhang;
				}
			}
			if (!updateDialogData)
				PageRows.Filled(this);
			this.updatingDialogData = false;
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}
	}
}
