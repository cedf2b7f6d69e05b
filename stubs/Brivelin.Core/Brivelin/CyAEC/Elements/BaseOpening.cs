// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;
using System.Collections.Generic;
using System.Linq;

namespace Brivelin.CyAEC.Elements
{
	[Serializable]
	public class BaseOpening : AECElement
	{
		protected BaseOpening(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			RefNormal = (Vector3)info.GetValue("RefNormal", typeof(Vector3));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("RefNormal", RefNormal);
		}

		public BaseOpening()
		{
		}

		public BaseOpening(Brivelin.CyCore.Document doc) : base(doc)
		{
		}

		/// <summary>An opening placed into its insertion parent (wall or ceiling) with its transformation.</summary>
		public BaseOpening(Document doc, BConstructionalElement insertionParent, Transform3D transform, Vector3 refNormal, BasePropertiesCollList properties, bool cursoring)
			: base(doc)
		{
			InsertionParent = insertionParent as AECElement;
			if (transform != null)
				Transformation = transform;
			RefNormal = refNormal == null ? null : new Vector3(refNormal);
			// The opening takes its own copies of the properties (they belong to it: their Parent).
			if (properties != null)
				foreach (BaseProperties props in properties)
					objectProps.Add((BaseProperties)props.Clone());
			IsCursoring = cursoring;
		}

		public Vector3 RefNormal { get; set; }

		/// <summary>The opening's properties (the object's own list, which its typed properties are read from).</summary>

		/// <summary>Whether the opening only follows the cursor (not yet placed).</summary>
		public bool IsCursoring { get; set; }

		public BaseOpening(BaseOpening source) : base(source)
		{
		}

		/// <summary>The element the opening is inserted into (null: none yet).</summary>
		public AECElement InsertionParent { get; private set; }

		public void SetInsertionParent(AECElement parent)
		{
			InsertionParent = parent;
		}

		/// <summary>Transforms the opening's frame (and its children): it follows the wall or ceiling it sits in.</summary>
		public override void Transform(Matrix4 matrix, bool createUndoEntry)
		{
			base.Transform(matrix, createUndoEntry);
			Transformation.Transform(matrix);
		}

		/// <summary>The opening's solid: its width (x) by its depth (y) about its origin, raised by its height; empty while it has no size.</summary>
		public virtual Brivelin.CySolid.Solid OpeningSolid
		{
			get
			{
				var solid = new Brivelin.CySolid.Solid();
				double w = Width / 2, d = Depth / 2;
				if (w > 0 && d > 0 && Height > 0)
					solid.Sweep(new Poly3(new[] { new Vector3(-w, -d, 0), new Vector3(w, -d, 0), new Vector3(w, d, 0), new Vector3(-w, d, 0) }) { Closed = true }, new Vector3(0, 0, Height));
				return solid;
			}
		}

		/// <summary>The opening's plan in its wall: its width along the wall by the wall's thickness about its place; none without both.</summary>
		public override Brivelin.CyMath.Geo2D.Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			var wall = Parent as BaseWall;
			if (wall == null || Width <= 0)
				return null;
			Line3 axis = (Line3)wall.CenterLine;
			Vector2 along = new Vector2(axis.p2 - axis.p1).Normalized() * (Width / 2);
			Vector2 across = along.Perpendiculared().Normalized() * (wall.Thickness / 2);
			Vector2 c = new Vector2(Transformation.ExtractTranslate());
			return new Brivelin.CyMath.Geo2D.Poly2(new[] { c - along - across, c + along - across, c + along + across, c - along + across }) { Closed = true };
		}

		/// <summary>The angle of the normal in plan, from the x axis (radians).</summary>
		public static double GetNormalRotationZ(Vector3 normal)
		{
			return Math.Atan2(normal.y, normal.x);
		}

		/// <summary>The opening's width: its properties' (doors and windows), else its own.</summary>
		public virtual double Width
		{
			get { Openings.OpeningObjectProperties props = OpeningObjectProps; return props != null ? props.Width : width; }
			set { Openings.OpeningObjectProperties props = OpeningObjectProps; if (props != null) props.Width = value; else width = value; }
		}

		/// <summary>The opening's height: its properties' (doors and windows), else its own.</summary>
		public virtual double Height
		{
			get { Openings.OpeningObjectProperties props = OpeningObjectProps; return props != null ? props.Height : height; }
			set { Openings.OpeningObjectProperties props = OpeningObjectProps; if (props != null) props.Height = value; else height = value; }
		}

		private double width, height;

		/// <summary>The height of the opening's foot above its wall's: its properties' parapet height (doors and windows), else 0.</summary>
		protected virtual double ParapetHeight
		{
			get { Openings.OpeningObjectProperties props = OpeningObjectProps; return props != null ? props.ParapetHeight : 0.0; }
		}

		/// <summary>The level of the opening's foot: the level it is inserted at raised by its parapet height.</summary>
		public override double Level
		{
			get { return base.Level + ParapetHeight; }
		}

		/// <summary>The rotation of the opening's outline about x into its plane.</summary>
		public double RefNormalRotationXY { get; set; }

		/// <summary>The opening's outline in its own plane (width along x, height along y, centred).</summary>
		public Brivelin.CyMath.Collections.Poly3ExList GetOpeningPolys()
		{
			var poly = new Poly3();
			poly.Points.Add(new Vector3(-Width / 2.0, -Height / 2.0, 0.0));
			poly.Points.Add(new Vector3(Width / 2.0, -Height / 2.0, 0.0));
			poly.Points.Add(new Vector3(Width / 2.0, Height / 2.0, 0.0));
			poly.Points.Add(new Vector3(-Width / 2.0, Height / 2.0, 0.0));
			poly.Closed = true;
			var outline = new Poly3Ex();
			outline.AddContour(poly);
			var list = new Brivelin.CyMath.Collections.Poly3ExList();
			list.Add(outline);
			return list;
		}

		/// <summary>Brings the opening's measure texts up to date: dimensioning is the CAD engine's, the stand-in makes none.</summary>
		public void ValidateMeasureText(bool rebuild)
		{
		}

		/// <summary>The opening's two measure texts (its children), or null when it has not both.</summary>
		public Openings.BOpeningMeasureText[] FindOpeningMeasureText()
		{
			Openings.BOpeningMeasureText[] texts = BaseObjectList.OfType<Openings.BOpeningMeasureText>().ToArray();
			return texts.Length == 2 ? texts : null;
		}

		public virtual double Depth { get; set; }

		/// <summary>The width of the opening in the wall (the same as <see cref="Width"/>).</summary>
		public double OpeningWidth
		{
			get { return Width; }
		}

		/// <summary>The height of the opening in the wall (the same as <see cref="Height"/>).</summary>
		public double OpeningHeight
		{
			get { return Height; }
		}

		/// <summary>The area of the opening's outline: its width by its height (every outline is the rectangle in the stand-in).</summary>
		public virtual double GetArea(params object[] parameters)
		{
			return Width * Height;
		}

		public virtual double GetVolume()
		{
			return Width * Height * Depth;
		}

		/// <summary>Which outline of an opening is meant.</summary>
		public enum OpeningContourType
		{
			Simple,
			Complex,
			Fitting,
			WallHoleContour,
			WithoutFrame
		}

		/// <summary>The angle of the reference normal in plan (see GetNormalRotationZ).</summary>
		public virtual double RefNormalRotationZ
		{
			get { return RefNormal == null ? 0.0 : GetNormalRotationZ(RefNormal); }
		}

		/// <summary>The opening's object properties (windows and doors), null if it has none.</summary>
		public Openings.OpeningObjectProperties OpeningObjectProps
		{
			get { return Properties == null ? null : Properties.GetTypedObject(typeof(Openings.OpeningObjectProperties)) as Openings.OpeningObjectProperties; }
		}

		/// <summary>The opening's rabbet properties, null if it has none.</summary>
		public Openings.BaseOpeningProperties OpeningProps
		{
			get { return Properties == null ? null : Properties.GetTypedObject(typeof(Openings.BaseOpeningProperties)) as Openings.BaseOpeningProperties; }
		}
	}
}
