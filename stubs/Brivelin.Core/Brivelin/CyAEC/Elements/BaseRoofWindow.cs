// Stand-in for the program's missing core framework.
using Brivelin.CyMath.Geo3D;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	[Serializable]
	public class BaseRoofWindow : BaseOpening
	{
		protected BaseRoofWindow(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public BaseRoofWindow()
		{
		}

		/// <summary>A roof window in the parent element, placed by the transform (or at the position), with the properties of the list.</summary>
		public BaseRoofWindow(Brivelin.CyCore.Document doc, AECElement parent, Brivelin.CyMath.Transform3D transform, Brivelin.CyMath.Vector3 position, System.Collections.IList properties, bool cursoring)
			: base(doc)
		{
			foreach (object item in properties)
			{
				var props = item as Brivelin.CyCore.BaseProperties;
				if (props != null)
					objectProps.Add((Brivelin.CyCore.BaseProperties)props.Clone());
				var windowProps = item as Openings.BaseRoofWindowProperties;
				if (windowProps != null)
				{
					Width = windowProps.Width;
					Height = windowProps.Height;
				}
			}
			if (transform != null)
				Transformation = transform;
			SetInsertionParent(parent);
		}

		public BaseRoofWindow(BaseRoofWindow source) : base(source)
		{
			Width = source.Width;
			Height = source.Height;
			AutoValidateRoofCrease = source.AutoValidateRoofCrease;
			RefNormalRotationXY = source.RefNormalRotationXY;
			RefNormalRotationZ = source.RefNormalRotationZ;
			ParentRoofCrease = source.ParentRoofCrease;
		}

		/// <summary>A copy of the window (<see cref="BaseRoofWindow(BaseRoofWindow)"/>), with its own id.</summary>
		public override object Clone()
		{
			return new BaseRoofWindow(this);
		}

		/// <summary>Whether the window checks the crease it sits in whenever it changes.</summary>
		public bool AutoValidateRoofCrease { get; set; } = true;

		/// <summary>The rotation of the window about z to the roof's eaves.</summary>
		public new double RefNormalRotationZ { get; set; }

		/// <summary>The window's opening outline in the model (its top-view outline moved by its transformation); the stand-in has one contour for every type.</summary>
		public virtual Poly3 GetOpeningPoly3(OpeningContourType contourType)
		{
			Poly3 outline = new Poly3(GetTopViewPoly());
			if (Transformation != null)
				outline.Transform(Transformation.Matrix);
			return outline;
		}

		/// <summary>Called when the window was moved under another parent (the stand-in keeps its crease).</summary>
		public virtual void OnParentChanged()
		{
		}

		/// <summary>The crease the window lies in.</summary>
		public virtual Roof.RoofCrease ParentRoofCrease { get; set; }

		/// <summary>The window's plan: its opening outline in the roof seen from above.</summary>
		public override Brivelin.CyMath.Geo2D.Poly2 GetPoly2D(Brivelin.CyCore.ViewMan2D viewMan)
		{
			return new Brivelin.CyMath.Geo2D.Poly2(GetOpeningPoly3(OpeningContourType.Simple), Brivelin.CyMath.Util.AxisType.Z);
		}

		public virtual void SetParentRoofCrease(Roof.RoofCrease data)
		{
			ParentRoofCrease = data;
		}

		/// <summary>The window's outline from above in its own coordinates (centred, width along x, height along y).</summary>
		public virtual Poly3 GetTopViewPoly()
		{
			return GetOpeningPolys()[0][0];
		}
	}
}
