// Stand-in for the program's missing core framework.
using System.ComponentModel;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Graphics3D
{
	/// <summary>The dialog data of a light: a copy of its values, written back with CopyValuesTo.</summary>
	public class LightSourceProperties : CyDialogData
	{
		public string Name { get; set; }
		public bool Enabled { get; set; }
		public double Intensity { get; set; }
		public bool CastsShadows { get; set; }

		/// <summary>The scene the light is previewed in.</summary>
		[Browsable(false)]
		public ISceneNode ExternalPreviewNode { get; set; }

		[Browsable(false)]
		public ISceneNode PreviewNode { get; set; }

		/// <summary>The index of the light among the lights of the preview scene.</summary>
		[Browsable(false)]
		public int PreviewIndex { get; set; }

		public void CopyValuesFrom(ILightNode light)
		{
			Name = light.Name;
			Enabled = light.Enabled;
			Intensity = light.Intensity;
			CastsShadows = light.CastsShadows;
		}

		public void CopyValuesTo(ILightNode light)
		{
			light.Name = Name;
			light.Enabled = Enabled;
			light.Intensity = Intensity;
			light.CastsShadows = CastsShadows;
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			LightSourceProperties other = destination as LightSourceProperties;
			if (other == null)
				return;
			other.Name = Name;
			other.Enabled = Enabled;
			other.Intensity = Intensity;
			other.CastsShadows = CastsShadows;
		}

		public override object Clone()
		{
			LightSourceProperties copy = new LightSourceProperties();
			CopyValuesTo(copy);
			return copy;
		}
	}
}
