// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brivelin.CyAEC.Elements
{
	[Serializable]
	public class BaseWall : AECElement
	{
		public BaseWall()
		{
		}

		protected BaseWall(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			CenterLine = (Line3)info.GetValue("CenterLine", typeof(Line3));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("CenterLine", (Line3)CenterLine);
		}

		/// <summary>
		/// A wall in the story along the centre line from p1 to p2, with the properties of the list (its
		/// wall and layout properties and the plug-ins' additional ones).
		/// </summary>
		public BaseWall(Document doc, BStory story, Vector3 p1, Vector3 p2, double offset1, double offset2, List<BaseProperties> props)
			: base(doc)
		{
			CenterLine = new Line3(p1, p2);
			foreach (BaseProperties properties in props)
				objectProps.Add(properties);
			Props = objectProps.GetTypedObject(typeof(BaseWallProperties));
			LayoutProps = objectProps.GetTypedObject(typeof(BaseLayoutProperties)) as BaseLayoutProperties;
			if (Props != null)
				Height = Props.Height;
			if (LayoutProps != null)
				Thickness = LayoutProps.Width;
		}

		/// <summary>Updates the wall's inner segments after its joints changed: the CAD engine's work.</summary>
		public virtual void UpdateInnerSegmentData()
		{
		}

		public virtual BaseLayoutProperties LayoutProps { get; set; }

		public virtual dynamic CenterLine { get; set; }

		public virtual dynamic Props { get; set; }

		public virtual dynamic Height { get; set; }

		public virtual double Thickness { get; set; }

		/// <summary>The wall's two faces, from its centre line and thickness (none without a centre line).</summary>
		public System.Collections.Generic.Dictionary<Wall.WallSideType, Wall.WallSide> WallSides
		{
			get
			{
				var sides = new System.Collections.Generic.Dictionary<Wall.WallSideType, Wall.WallSide>();
				Brivelin.CyMath.Geo3D.Line3 center = CenterLine as Brivelin.CyMath.Geo3D.Line3;
				if (center != null)
				{
					sides[Wall.WallSideType.Inside] = new Wall.WallSide(center, Thickness, Wall.WallSideType.Inside);
					sides[Wall.WallSideType.Outside] = new Wall.WallSide(center, Thickness, Wall.WallSideType.Outside);
				}
				return sides;
			}
		}
	}
}
