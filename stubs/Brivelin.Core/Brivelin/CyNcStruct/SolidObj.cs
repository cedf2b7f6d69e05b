// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CySolid;

namespace Brivelin.CyNcStruct
{
	/// <summary>
	/// A solid built by an NC solid, with the matrix that placed it.
	/// </summary>
	[Serializable]
	public class SolidObj
	{
		private readonly Matrix34 matrix;
		private readonly NcBaseSolid owner;
		private readonly Solid solid;

		public SolidObj(Matrix34 matrix, NcBaseSolid owner, Solid solid, object tag)
		{
			this.matrix = matrix;
			this.owner = owner;
			this.solid = solid;
			Tag = tag;
		}

		public Matrix34 Matrix { get { return matrix; } }

		public NcBaseSolid Owner { get { return owner; } }

		public Solid Solid { get { return solid; } }

		public object Tag { get; set; }

		public virtual Solid mCySolid { get; set; }

		public virtual Matrix34 mMatrix { get; set; }

		public virtual NcNode mNcRef { get; set; }
	}
}
