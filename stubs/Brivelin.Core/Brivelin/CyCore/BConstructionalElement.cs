// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
	[Serializable]
	public class BConstructionalElement : BaseObject
	{
		public BConstructionalElement()
		{
		}

		public BConstructionalElement(Document doc) : base(doc)
		{
		}

		public BConstructionalElement(BaseObject source) : base(source)
		{
		}

		public BConstructionalElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>Builds the element's solids from its data.</summary>
		public virtual void ConstructSolidGeometry()
		{
			// The base element has no data of its own to build solids from: its types build theirs.
		}

		/// <summary>Whether the views draw the element see-through.</summary>
		public bool TransparentVisualization { get; set; }

		/// <summary>The element's solids.</summary>
		public virtual Brivelin.CySolid.Collections.SolidCollList Solids { get; set; } = new Brivelin.CySolid.Collections.SolidCollList();

		/// <summary>Moves the element (and its children) by the translation.</summary>
		public virtual void Move(Brivelin.CyMath.Vector3 translation, bool createUndoEntry)
		{
			Transform(Brivelin.CyMath.Matrix4.Translation(translation), createUndoEntry);
		}

		/// <summary>
		/// Adds the points a placing tool may hold the element at, relative to its origin: the corners of
		/// its solids' bounds.
		/// </summary>
		public virtual void AddToggleOffsets(List<Brivelin.CyMath.Vector3> offsets, Modifications modifications)
		{
			Brivelin.CySolid.Collections.SolidCollList solids = Solids as Brivelin.CySolid.Collections.SolidCollList;
			if (solids == null || solids.Count == 0)
				return;
			Brivelin.CyMath.IBounds bounds = solids.GetBounds();
			for (int i = 0; i < 8; i++)
			{
				offsets.Add(new Brivelin.CyMath.Vector3((i & 1) == 0 ? bounds.BoxMin.x : bounds.BoxMax.x, (i & 2) == 0 ? bounds.BoxMin.y : bounds.BoxMax.y, (i & 4) == 0 ? bounds.BoxMin.z : bounds.BoxMax.z));
			}
		}

		/// <summary>Transforms the element without an undo entry.</summary>
		public void Transform(Brivelin.CyMath.Matrix4 matrix)
		{
			Transform(matrix, false);
		}
	}
}
