// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// A 3D measurement between two points, each given in the local space of its node.
	/// </summary>
	[Serializable]
	public class Measurement3D
	{
		public ISceneNode Node1 { get; set; }
		public ISceneNode Node2 { get; set; }
		public Vector3 Position1 { get; set; }
		public Vector3 Position2 { get; set; }
		public Vector3 LabelPosition { get; set; }
		public bool ShowSimpleAngleMeasurement { get; set; }

		public virtual int TextHeight { get; set; }

		public virtual Color4 Color { get; set; }

		public virtual string Label { get; set; }

		public virtual double Factor { get; set; } = 1.0;
	}
}
