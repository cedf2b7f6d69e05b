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

		/// <summary>The chimney's width: its properties', else its own.</summary>
		public virtual double Width
		{
			get { Chimney.BaseChimneyProperties props = SizeProps; return props != null ? props.Width : width; }
			set { Chimney.BaseChimneyProperties props = SizeProps; if (props != null) props.Width = value; else width = value; }
		}

		/// <summary>The chimney's depth: its properties', else its own.</summary>
		public virtual double Depth
		{
			get { Chimney.BaseChimneyProperties props = SizeProps; return props != null ? props.Depth : depth; }
			set { Chimney.BaseChimneyProperties props = SizeProps; if (props != null) props.Depth = value; else depth = value; }
		}

		/// <summary>The chimney's height: its properties', else its own.</summary>
		public virtual double Height
		{
			get { Chimney.BaseChimneyProperties props = SizeProps; return props != null ? props.Height : height; }
			set { Chimney.BaseChimneyProperties props = SizeProps; if (props != null) props.Height = value; else height = value; }
		}

		private double width, depth, height;

		/// <summary>The properties that hold the chimney's size, or null.</summary>
		private Chimney.BaseChimneyProperties SizeProps
		{
			get { return objectProps.GetTypedObject(typeof(Chimney.BaseChimneyProperties)) as Chimney.BaseChimneyProperties; }
		}

		/// <summary>The chimney's plan: its width by its depth about its position.</summary>
		public override Brivelin.CyMath.Geo2D.Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			return BoxFaces.Plan(Position, Width, Depth);
		}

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
			// The chimney takes its own copies of the properties (they belong to it), whose size is its own.
			if (properties != null)
				foreach (BaseProperties props in properties)
					Properties.Add((BaseProperties)props.Clone());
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
