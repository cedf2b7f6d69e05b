// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// A light: with a position and a direction a spot light, with a direction only a directional
	/// light, with a position only a point light.
	/// </summary>
	public interface ILightNode : ISceneNode
	{
		bool Enabled { get; set; }
		Color4 LightColor { get; set; }
		double Intensity { get; set; }
		bool HasAmbient { get; }
		double AmbientIntensity { get; set; }
		bool HasPosition { get; }
		bool HasDirection { get; }
		Vector3 Position { get; set; }
		Vector3 Direction { get; set; }
		bool CastsShadows { get; set; }
		double CutoffAngle { get; set; }
		double CutoffExponent { get; set; }
		double ConstantAttenuation { get; set; }
		double LinearAttenuation { get; set; }
		double QuadraticAttenuation { get; set; }
	}
}
