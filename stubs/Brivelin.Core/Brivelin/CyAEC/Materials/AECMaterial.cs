// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Materials
{
	[System.Serializable]
	public class AECMaterial : IAECMaterial
	{
		/// <summary>Drops the material's link to its visualisation material, so it gets a new one.</summary>
		public virtual void ResetVisuMaterialIndex()
		{
		}

		/// <summary>Takes the source's name, fill and visualisation material (the same one, see CloneVisuMaterial).</summary>
		public virtual void CopyValuesFrom(AECMaterial aECMaterial2)
		{
			Name = aECMaterial2.Name;
			FillStyle = new Brivelin.CyGUI.Drawing.FillProperties(aECMaterial2.FillStyle);
			VisuMaterial = aECMaterial2.VisuMaterial;
		}

		/// <summary>Gives the material a copy of its visualisation material of its own.</summary>
		public virtual void CloneVisuMaterial()
		{
			if (VisuMaterial == null)
				return;
			var copy = new Brivelin.CyVisu.SceneGraph.Material();
			copy.CopyFrom(VisuMaterial, true);
			copy.BaseTexture = VisuMaterial.BaseTexture;
			VisuMaterial = copy;
		}

		public virtual string Name { get; set; } = string.Empty;

		/// <summary>Hands the renderer's material to an element's list: the stand-in's materials have none to hand.</summary>
		public virtual void UpdateVisuMaterials(Brivelin.CyVisu.Collections.MaterialList visuMaterials)
		{
		}

		/// <summary>The material the views draw with.</summary>
		public virtual Brivelin.CyVisu.SceneGraph.Material VisuMaterial { get; set; }

		public virtual object Clone()
		{
			return MemberwiseClone();
		}

		/// <summary>Loads the material's visualisation (textures ...): the renderer's work.</summary>
		public virtual void LoadVisuMaterial()
		{
		}

		/// <summary>The fill of the material's cut faces in plans.</summary>
		public virtual Brivelin.CyGUI.Drawing.FillProperties FillStyle { get; set; } = new Brivelin.CyGUI.Drawing.FillProperties();

		public virtual int VisuMaterialIndex { get; set; }

		public virtual void SetVisuMaterialIndex(int index)
		{
			VisuMaterialIndex = index;
		}

		public AECMaterial()
		{
		}

		/// <summary>A copy of the material (name, fill, visualisation material and its index).</summary>
		public AECMaterial(AECMaterial source)
		{
			Name = source.Name;
			FillStyle = new Brivelin.CyGUI.Drawing.FillProperties(source.FillStyle);
			VisuMaterial = source.VisuMaterial;
			VisuMaterialIndex = source.VisuMaterialIndex;
		}
	}
}
