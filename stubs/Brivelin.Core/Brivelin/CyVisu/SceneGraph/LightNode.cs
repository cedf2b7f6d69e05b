// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.SceneGraph
{
	/// <summary>
	/// A light; a set position makes it positional, a set direction directional, both a spot light.
	/// </summary>
	[Serializable]
	public class LightNode : SceneNode, ILightNode
	{
		public LightNode()
		{
			Enabled = true;
			LightColor = new Color4(1, 1, 1);
			Intensity = 1.0;
			CutoffAngle = Math.PI / 3;
			CutoffExponent = 0.5;
			ConstantAttenuation = 1.0;
		}

		public bool Enabled { get; set; }
		public Color4 LightColor { get; set; }
		public double Intensity { get; set; }
		public double AmbientIntensity { get; set; }
		public bool HasAmbient { get { return AmbientIntensity > 0.0; } }
		public Vector3 Position { get; set; }
		public Vector3 Direction { get; set; }
		public bool HasPosition { get { return Position != null; } }
		public bool HasDirection { get { return Direction != null; } }
		public bool CastsShadows { get; set; }
		public double CutoffAngle { get; set; }
		public double CutoffExponent { get; set; }
		public double ConstantAttenuation { get; set; }
		public double LinearAttenuation { get; set; }
		public double QuadraticAttenuation { get; set; }
	}
}
