// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using System;
using Brivelin.CyMath;
using Brivelin.CyCore.Collections;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	[Serializable]
	public class BaseChimney : AECElement
	{
		protected BaseChimney(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>Which area of a chimney is measured.</summary>
		public enum AreaType
		{
			Outside,
			Inside,
			CrossSection,
			LateralSurface
		}

		/// <summary>The roof the chimney stands in (the topmost roof element above it), or null.</summary>
		public Elements.Roof.AECRoofElement ParentRoof
		{
			get { return Elements.Roof.AECRoofElement.TopRoofElement(Parent as AECElement); }
		}

		public virtual double Width { get; set; }


		public virtual double Depth { get; set; }

		public virtual double Height { get; set; }

		/// <summary>The cross section (Outside, Inside, CrossSection) or the upright sides (LateralSurface).</summary>
		public virtual Brivelin.CyCore.Quantities.AreaResult GetAreaResult(params object[] parameters)
		{
			bool lateral = parameters.Length > 0 && parameters[0] is AreaType && (AreaType)parameters[0] == AreaType.LateralSurface;
			return new Brivelin.CyCore.Quantities.AreaResult(lateral ? BoxFaces.Sides(Width, Depth, Height) : BoxFaces.CrossSection(Width, Depth));
		}

		public BaseChimney()
		{
		}

		/// <summary>A chimney at the position with its properties (and the story it stands in).</summary>
		public BaseChimney(Document doc, Vector3 position, IEnumerable<BaseProperties> properties)
			: this(doc, position, properties, null)
		{
		}

		public BaseChimney(Document doc, Vector3 position, IEnumerable<BaseProperties> properties, BStory story)
			: base(doc)
		{
			Position = position == null ? null : new Vector3(position);
			if (properties != null)
				Properties.AddRange(properties);
			Story = story;
		}

		public Vector3 Position { get; set; }

		public BStory Story { get; set; }

		public AECElement Roof { get; set; }

		/// <summary>The faces of the chimney's solids.</summary>
		public virtual Brivelin.CyMath.Collections.Poly3ExList FacesPolys
		{
			get
			{
				Brivelin.CyMath.Collections.Poly3ExList faces = new Brivelin.CyMath.Collections.Poly3ExList();
				if (Solids != null)
					foreach (Brivelin.CySolid.Solid solid in Solids)
						faces.AddRange(solid.FacesPolys());
				return faces;
			}
		}

		/// <summary>Links the chimney with the roof whose plan covers its position (none there: no roof).</summary>
		public virtual void AssignWithRoof()
		{
			BEnvironment environment = Document == null || Position == null ? null : Brivelin.CyAEC.AECManager.GetEnvironment(Document);
			AECElement found = environment == null ? null
				: environment.GetObjectAtPos(ObjectSearchScope.Everthing, null, typeof(Elements.Roof.AECRoofElement), new Vector2(Position)) as AECElement;
			Roof = Elements.Roof.AECRoofElement.TopRoofElement(found);
		}
	}
}
