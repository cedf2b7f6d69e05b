// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo3D;
using System;
using System.Collections.Generic;

namespace Brivelin.CyRoof
{
	/// <summary>A section of a roof style: its reference (eaves) edge and its creases, the lowest first.</summary>
	[Serializable]
	public class CyRoofSection
	{
		private readonly List<CyRoofCreaseBase> m_creases = new List<CyRoofCreaseBase>();

		public virtual CyRoofCreaseBase GetCrease(int int32)
		{
			return m_creases[int32];
		}

		public virtual Line3 BaseLine { get; set; }

		public virtual int GetCreaseCount()
		{
			return m_creases.Count;
		}

		/// <summary>Adds the crease above the section's others; it belongs to the section.</summary>
		public virtual void AddCrease(CyRoofCreaseBase crease)
		{
			m_creases.Add(crease);
			crease.ParentSection = this;
		}

		public virtual bool IsDormer { get; set; }

		/// <summary>The roof style the section was added to.</summary>
		public virtual CyRoofStyle ParentRoof { get; set; }

		/// <summary>The thickness of the wall under the section's eaves.</summary>
		public virtual double WallThickness { get; set; }

		public CyRoofSection()
		{
		}

		/// <summary>A section on a copy of the reference edge.</summary>
		public CyRoofSection(Line3 referenceEdge)
		{
			BaseLine = referenceEdge == null ? null : new Line3(new Brivelin.CyMath.Vector3(referenceEdge.p1), new Brivelin.CyMath.Vector3(referenceEdge.p2));
		}
	}
}
