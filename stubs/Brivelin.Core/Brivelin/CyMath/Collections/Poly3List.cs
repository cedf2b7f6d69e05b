// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyUtil.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// A list of <see cref="Poly3"/>.
	/// </summary>
	[Serializable]
	public class Poly3List : BaseList<Poly3>
	{
		public Poly3List() { }

		public Poly3List(int capacity) : base(capacity) { }

		public Poly3List(IEnumerable<Poly3> collection) : base(collection) { }

		/// <summary>A list of copies of the polygons.</summary>
		public new Poly3List Copy()
		{
			var copy = new Poly3List(Count);
			DeepCopyFieldsTo(copy);
			return copy;
		}

		/// <summary>A list of copies of the polygons.</summary>
		public override object Clone()
		{
			var copy = new Poly3List();
			DeepCopyFieldsTo(copy);
			return copy;
		}

		public virtual void Translate(Vector3 translation)
		{
			ForEach(p => p.Translate(translation));
		}

		public virtual void Transform(Matrix4 matrix)
		{
			ForEach(p => p.Transform(matrix));
		}
	}
}
