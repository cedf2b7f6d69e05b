using System.Collections.Generic;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>
	/// The construction of a roof: the section pages hang below it; it shows the roof's default crease (pitch,
	/// overhang and eaves height), which new sections take and which a value changed here gives every section.
	/// </summary>
	public class RoofConstructionPage : CyUserDialogPage
	{
		private readonly NumericEditor numPitch;
		private readonly NumericEditor numOverhang;
		private readonly NumericEditor numHeight;

		/// <summary>With preInitialize set the page is built when it is shown.</summary>
		public RoofConstructionPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			// The title of the roof construction dialog page (also before it is built), by which 002 finds it to hang its profile
			// pairs under its sections.
			this.Text = this.preInitText = FenviVan.MelvaTix.ResourceHelper.GetString("strRoofConstDlg");
			this.numPitch = PageRows.Number(this, "pgPitch", NumericValueType.Angle);
			this.numOverhang = PageRows.Number(this, "pgOverhang", NumericValueType.Distance);
			this.numHeight = PageRows.Number(this, "pgEavesHeight", NumericValueType.Distance);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			RoofStyleBaseProperties roof = this.Data as RoofStyleBaseProperties;
			if (this.updatingDialogData || roof == null || roof.DefaultCrease == null)
				return UpdateDialogDataResult.None;
			this.updatingDialogData = true;
			if (updateDialogData)
			{
				// The default crease and the eaves crease of each section.
				var creases = new List<RoofCrease> { roof.DefaultCrease };
				foreach (RoofSection section in PageRows.Sections(roof))
					if (section.RoofCreases.Count > 0)
						creases.Add(section.RoofCreases[0]);
				foreach (RoofCrease crease in creases)
				{
					if (PageRows.Changed(this.numPitch))
						crease.Pitch = this.numPitch.Value;
					if (PageRows.Changed(this.numOverhang))
						crease.Overhang = this.numOverhang.Value;
					if (PageRows.Changed(this.numHeight))
						crease.Height = this.numHeight.Value;
				}
			}
			else
			{
				this.numPitch.Value = roof.DefaultCrease.Pitch;
				this.numOverhang.Value = roof.DefaultCrease.Overhang;
				this.numHeight.Value = roof.DefaultCrease.Height;
				PageRows.Filled(this);
			}
			this.updatingDialogData = false;
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}
	}
}
