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
	}
}
