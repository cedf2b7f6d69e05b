// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Public
{
	/// <summary>A surface material.</summary>
	public interface IMaterial
	{
		string Name { get; set; }

		/// <summary>Takes the colours and intensities of the source material (with its name where withName is set).</summary>
		void CopyFrom(IMaterial source, bool withName);
		Color4 BaseColor { get; set; }
		double DiffuseIntensity { get; set; }
		Color4 SpecularColor { get; set; }
		double SpecularIntensity { get; set; }
		double Shininess { get; set; }
		Color4 EmissiveColor { get; set; }
		double EmissiveIntensity { get; set; }
		double Transparency { get; set; }
		bool HasTransparency { get; }
		bool TwoSided { get; set; }
		ITexture BaseTexture { get; set; }
		bool HasTexture { get; }
		bool TextureModulation { get; set; }
		ITexture NormalMap { get; set; }
		double NormalMapGain { get; set; }
	}
}
