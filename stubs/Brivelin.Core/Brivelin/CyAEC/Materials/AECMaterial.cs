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

		public virtual void CopyValuesFrom(AECMaterial aECMaterial2)
		{
		}

		public virtual dynamic Name { get; set; }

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

		public virtual dynamic FillStyle { get; set; }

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
			FillStyle = source.FillStyle;
			VisuMaterial = source.VisuMaterial;
			VisuMaterialIndex = source.VisuMaterialIndex;
		}
	}
}
