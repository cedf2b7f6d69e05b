using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The materials of a roof (or dormer): a row with the name of each.</summary>
	public class RoofMaterialsPropertiesPage : CyUserDialogPage
	{
		private readonly List<TextBox> txtMaterials = new List<TextBox>();

		/// <summary>With preInitialize set the page is built when it is shown.</summary>
		public RoofMaterialsPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("pgMaterials");
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			AECProperties props = this.Data as AECProperties;
			if (this.updatingDialogData || props == null || props.Materials == null)
				return UpdateDialogDataResult.None;
			this.updatingDialogData = true;
			AECMaterialList materials = props.Materials;
			if (updateDialogData)
			{
				for (int i = 0; i < materials.Count && i < this.txtMaterials.Count; i++)
					if (materials[i] != null && PageRows.Changed(this.txtMaterials[i]))
						materials[i].Name = this.txtMaterials[i].Text;
			}
			else
			{
				// A row a material, made when the page is first filled.
				for (int i = this.txtMaterials.Count; i < materials.Count; i++)
					this.txtMaterials.Add(PageRows.Text(this, "Material" + i, ResourceHelper.GetString("pgMaterial") + " " + (i + 1)));
				for (int i = 0; i < materials.Count; i++)
					this.txtMaterials[i].Text = materials[i] == null ? string.Empty : materials[i].Name;
				PageRows.Filled(this);
			}
			this.updatingDialogData = false;
			return updateDialogData ? UpdateDialogDataResult.DialogToData : UpdateDialogDataResult.DataToDialog;
		}
	}
}
