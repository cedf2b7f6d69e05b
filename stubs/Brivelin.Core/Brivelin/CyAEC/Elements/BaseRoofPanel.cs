// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyCore;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>The base of the elements laid on a roof crease (panels, solar plants): the crease and its normal.</summary>
	[Serializable]
	public class BaseRoofPanel : AECElement
	{
		private RoofCrease parentRoofCrease;

		public BaseRoofPanel()
		{
		}

		public BaseRoofPanel(Document doc)
			: base(doc)
		{
		}

		public BaseRoofPanel(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>The crease the element lies on.</summary>
		public RoofCrease ParentRoofCrease
		{
			get { return parentRoofCrease; }
		}

		public void SetParentRoofCrease(RoofCrease roofCrease)
		{
			parentRoofCrease = roofCrease;
		}

		/// <summary>Called when the element was moved under another parent (the stand-in keeps its crease).</summary>
		public virtual void OnParentChanged()
		{
		}

		/// <summary>The upward normal of the crease the element lies on (z without one).</summary>
		public Vector3 RefNormal
		{
			get { return parentRoofCrease != null ? parentRoofCrease.GetCreaseNormal() : Vector3.unitZ; }
		}

		/// <summary>
		/// The roof panel description a catalogue 3D object carries in its data chunks. The chunk is
		/// written by the catalogue's tools, whose format is not part of the program; objects without
		/// it (all the program's own) give null, and the callers keep their panel's values.
		/// </summary>

		public static BaseRoofPanelContour ReadRoofPanelChunkFromSceneNode(Brivelin.CyVisu.Public.ISceneNode node)
		{
			return null;
		}
	}
}
