// Stand-in for the program's missing core framework.
using System;
using System.Linq;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>A window built of its construction (frame, casements) in a wall.</summary>
	[Serializable]
	public class BaseWindowConstruction : BaseOpening
	{
		public BaseWindowConstruction()
		{
		}

		public BaseWindowConstruction(Brivelin.CyCore.Document doc) : base(doc)
		{
		}

		public BaseWindowConstruction(BaseWindowConstruction source) : base(source)
		{
			RefNormal = new Vector3(source.RefNormal);
		}

		/// <summary>The normal of the wall face the window looks out of.</summary>
		public Vector3 RefNormal { get; } = new Vector3();

		/// <summary>The window's plan representation, or null.</summary>
		public WindowRepresentationProperties WindowRepresentationProps
		{
			get { return objectProps.GetTypedObject(typeof(WindowRepresentationProperties)) as WindowRepresentationProperties; }
		}

		/// <summary>The text of the window's sill height, or null.</summary>
		public BSillText FindSillText()
		{
			return BaseObjectList.OfType<BSillText>().FirstOrDefault();
		}
	}
}
