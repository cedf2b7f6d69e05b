using System;
using System.Collections.Generic;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>
	/// The page of one roof section (by its index) of a roof or dormer: the eaves height of its eaves crease and, as
	/// its section types say (a roof's: all), its pitch (RoofSection, roofType) and overhang (Eaves).
	/// </summary>
	public class RoofSectionPage : CyUserDialogPage
	{
		private readonly int sectionIndex;
		private readonly RoofSectionType[] sectionTypes;
		private NumericEditor numPitch;
		private NumericEditor numOverhang;
		private NumericEditor numHeight;

		/// <summary>A dormer's section page, showing the given parts of the section.</summary>
		public RoofSectionPage(int sectionIndex, RoofSectionType[] sectionTypes)
		{
			this.sectionIndex = sectionIndex;
			this.sectionTypes = sectionTypes;
			this.InitializePage();
		}

		/// <summary>A roof's section page; with preInitialize set the page is built when it is shown.</summary>
		public RoofSectionPage(int sectionIndex, bool preInitialize)
		{
			this.sectionIndex = sectionIndex;
			this.preInitialized = preInitialize;
			this.InitializePage();
		}

		private void InitializePage()
		{
			// The page's number is its section's (the pages hung under it, 002's profile pair, take it).
			this.Index = this.sectionIndex;
			this.Text = ResourceHelper.GetString("pgRoofSection") + " " + (this.sectionIndex + 1);
			if (this.Shows(RoofSectionType.RoofSection) || this.Shows(RoofSectionType.roofType))
				this.numPitch = PageRows.Number(this, "pgPitch", NumericValueType.Angle);
			if (this.Shows(RoofSectionType.Eaves))
				this.numOverhang = PageRows.Number(this, "pgOverhang", NumericValueType.Distance);
			this.numHeight = PageRows.Number(this, "pgEavesHeight", NumericValueType.Distance);
		}

		/// <summary>Whether the page shows that part of the section (a roof's page shows all).</summary>
		private bool Shows(RoofSectionType part)
		{
			return this.sectionTypes == null || Array.IndexOf(this.sectionTypes, part) >= 0;
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			List<RoofSection> sections = PageRows.Sections(this.Data);
			if (this.updatingDialogData || this.sectionIndex >= sections.Count || sections[this.sectionIndex].RoofCreases.Count == 0)
				return UpdateDialogDataResult.None;
			this.updatingDialogData = true;
			RoofCrease crease = sections[this.sectionIndex].RoofCreases[0];
			if (updateDialogData)
			{
				if (this.numPitch != null && PageRows.Changed(this.numPitch))
					crease.Pitch = this.numPitch.Value;
				if (this.numOverhang != null && PageRows.Changed(this.numOverhang))
					crease.Overhang = this.numOverhang.Value;
				if (PageRows.Changed(this.numHeight))
					crease.Height = this.numHeight.Value;
			}
			else
			{
				if (this.numPitch != null)
					this.numPitch.Value = crease.Pitch;
				if (this.numOverhang != null)
					this.numOverhang.Value = crease.Overhang;
				this.numHeight.Value = crease.Height;
				PageRows.Filled(this);
			}
			this.updatingDialogData = false;
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}
	}
}
