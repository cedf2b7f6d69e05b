// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.SceneGraph
{
	/// <summary>A surface material, light grey and opaque by default.</summary>
	[Serializable]
	public class Material : IMaterial
	{
		public Material()
		{
			BaseColor = new Color4(0.8, 0.8, 0.8);
			DiffuseIntensity = 1.0;
			SpecularColor = new Color4(1, 1, 1);
			SpecularIntensity = 0.2;
			Shininess = 0.2;
			EmissiveColor = new Color4(0, 0, 0);
			TextureModulation = true;
			NormalMapGain = 1.0;
		}

		public string Name { get; set; }
		public Color4 BaseColor { get; set; }
		public double DiffuseIntensity { get; set; }
		public Color4 SpecularColor { get; set; }
		public double SpecularIntensity { get; set; }
		public double Shininess { get; set; }
		public Color4 EmissiveColor { get; set; }
		public double EmissiveIntensity { get; set; }
		public double Transparency { get; set; }
		public bool HasTransparency { get { return Transparency > 0.0; } }
		public bool TwoSided { get; set; }
		public ITexture BaseTexture { get; set; }
		public bool HasTexture { get { return BaseTexture != null; } }
		public bool TextureModulation { get; set; }
		public ITexture NormalMap { get; set; }
		public double NormalMapGain { get; set; }
	
		/// <summary>Takes the colours and intensities of the source material (with its name where withName is set).</summary>
        public void CopyFrom(IMaterial source, bool withName)
        {
            if (source == null)
                return;
            if (withName)
                Name = source.Name;
            BaseColor = source.BaseColor;
            DiffuseIntensity = source.DiffuseIntensity;
            SpecularColor = source.SpecularColor;
            SpecularIntensity = source.SpecularIntensity;
            Shininess = source.Shininess;
            EmissiveColor = source.EmissiveColor;
            EmissiveIntensity = source.EmissiveIntensity;
            Transparency = source.Transparency;
            TwoSided = source.TwoSided;
        }

}
}
