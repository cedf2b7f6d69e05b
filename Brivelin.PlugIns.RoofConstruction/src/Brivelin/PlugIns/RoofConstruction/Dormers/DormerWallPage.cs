/*
 * Shows one checkbox per dormer side and binds it to the Create flag of that side's WallInfo.
 * Sides chooses the front, left and right sections, and UpdateDialogData walks them by index
 * against chkWalls. The box of a side that has no wall info is disabled.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction.Dormers
{
	/// <summary>The walls of a dormer: whether its front, left and right side carry a wall.</summary>
	public class DormerWallPage : CyUserDialogPage
	{
		private readonly CheckBox[] chkWalls;

		public DormerWallPage()
		{
			this.Text = ResourceHelper.GetString("pgDormerWalls");
			// The order front, left, right must match the order Sides returns, since both arrays
			// share indexes.
			this.chkWalls = new[] { PageRows.Check(this, "DormerFront"), PageRows.Check(this, "DormerLeft"), PageRows.Check(this, "DormerRight") };
		}

		/// <summary>The dormer's front, left and right section (its first three sections where it names none).</summary>
		private static RoofSection[] Sides(DormerBaseProperties dormer)
		{
			// A named section wins; otherwise the position is used. For example, with SecLeft null
			// and two sections, left gets sections[1], and with SecRight null and two sections,
			// right gets null.
			List<RoofSection> sections = PageRows.Sections(dormer);
			return new[]
			{
				dormer.SecFront ?? (sections.Count > 0 ? sections[0] : null),
				dormer.SecLeft ?? (sections.Count > 1 ? sections[1] : null),
				dormer.SecRight ?? (sections.Count > 2 ? sections[2] : null)
			};
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			DormerBaseProperties dormer = this.Data as DormerBaseProperties;
			if (this.updatingDialogData || dormer == null)
				return UpdateDialogDataResult.None;
			this.updatingDialogData = true;
			RoofSection[] sides = Sides(dormer);
			for (int i = 0; i < sides.Length; i++)
			{
				WallInfo wall = sides[i] == null ? null : sides[i].WallInfo;
				this.chkWalls[i].Enabled = wall != null;
				// A disabled box keeps whatever checked state it had.
				if (wall == null)
					continue;
				if (updateDialogData)
					wall.Create = this.chkWalls[i].Checked;
				else
					this.chkWalls[i].Checked = wall.Create;
			}
			this.updatingDialogData = false;
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}
	}
}
