// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyVisu.Public
{
	/// <summary>A colored line in world space, owned by a scene node.</summary>
	[Serializable]
	public class ColoredLine3
	{
		public ColoredLine3() { }

		public ColoredLine3(Vector3 start, Vector3 end, Color4 color)
		{
			Start = start;
			End = end;
			Color = color;
		}

		public Vector3 Start { get { return Line.p1; } set { Line.p1 = value; } }
		public Vector3 End { get { return Line.p2; } set { Line.p2 = value; } }
		public Color4 Color { get; set; }
		public ISceneNode ParentNode { get; set; }

		/// <summary>The line from <see cref="Start"/> to <see cref="End"/>.</summary>
		public virtual Brivelin.CyMath.Geo3D.Line3 Line { get; set; } = new Brivelin.CyMath.Geo3D.Line3();

		public virtual bool Endless { get; set; }

		public virtual bool StayOnTop { get; set; }

		public bool Selected { get; set; }

		public virtual int Width { get; set; }
	}
}
