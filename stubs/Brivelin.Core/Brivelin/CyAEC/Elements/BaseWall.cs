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
	public class BaseWall : AECElement, ISnapable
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
			ParentStory = story;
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
		public WallSideDictionary WallSides
		{
			get
			{
				var sides = new WallSideDictionary();
				Brivelin.CyMath.Geo3D.Line3 center = CenterLine as Brivelin.CyMath.Geo3D.Line3;
				if (center != null)
				{
					sides[Wall.WallSideType.Inside] = new Wall.WallSide(center, Thickness, Wall.WallSideType.Inside);
					sides[Wall.WallSideType.Outside] = new Wall.WallSide(center, Thickness, Wall.WallSideType.Outside);
				}
				return sides;
			}
		}

		/// <summary>The story the wall stands on.</summary>
		public virtual BStory ParentStory { get; set; }

		/// <summary>The length of the wall's axis; set, the end moves along the axis.</summary>
		public virtual double Length
		{
			get { Line3 center = CenterLine as Line3; return center == null ? 0.0 : center.p2.Subtracted(center.p1).Length; }
			set { Line3 center = CenterLine as Line3; center.p2 = center.p1.AddedToPoint(Direction.Scaled(value)); }
		}

		/// <summary>The unit direction of the wall's axis, from start to end.</summary>
		public virtual Vector3 Direction
		{
			get { Line3 center = CenterLine as Line3; return center.p2.Subtracted(center.p1).Normalized(); }
		}

		/// <summary>An interim wall (numeric refinish) is replaced once the input ends.</summary>
		public virtual bool IsInterim { get; set; }

		public bool intersectAtBeginning = true;

		public bool intersectAtEnd = true;

		/// <summary>The walls this wall meets.</summary>
		public List<IntersectionWall> intersectedWalls = new List<IntersectionWall>();

		/// <summary>Any object may snap on a wall.</summary>
		public virtual bool CheckValid(ISnapable otherSnabObject)
		{
			return true;
		}

		public virtual SnapOptions SnapOptions
		{
			get { return default(SnapOptions); }
		}

		public virtual Brivelin.CyMath.Collections.Vector3List RestrictedDirs { get; } = new Brivelin.CyMath.Collections.Vector3List();

		/// <summary>The wall's axis is what a point snaps on.</summary>
		public virtual IGeo3D GetSnapGeo(ViewMan viewMan = null)
		{
			return CenterLine as IGeo3D;
		}

		public virtual List<Type> IncludeSnapTypes { get; } = new List<Type>();

		public virtual dynamic Reset(params object[] args)
		{
		    return null;
		}

		public virtual dynamic AddCursor3D(params object[] args)
		{
		    return null;
		}

		public virtual dynamic CursorPolys(params object[] args)
		{
		    return null;
		}

		public virtual dynamic GetInnerWallSide(params object[] args)
		{
		    return null;
		}

		public virtual dynamic LowerLevel { get; set; }

		public virtual dynamic HasFixedIntersection(params object[] args)
		{
		    return null;
		}

		public virtual dynamic ShowTopViewEdges { get; set; }

		public virtual dynamic Rebuild(params object[] args)
		{
		    return null;
		}

		public virtual dynamic DisconnectFixedIntersection(params object[] args)
		{
		    return null;
		}

		public virtual dynamic TopViewEdges { get; set; }

		public virtual dynamic FixedIntersectedWallBeginning { get; set; }

		public virtual dynamic FixedIntersectedWallEnd { get; set; }

		public virtual dynamic ConnectFixedIntersection(params object[] args)
		{
		    return null;
		}

		public virtual dynamic AdjustLength(params object[] args)
		{
		    return null;
		}

		public virtual dynamic UpperLevel { get; set; }

		public virtual dynamic BuildPrimalGeometry(params object[] args)
		{
		    return null;
		}

		public virtual dynamic TopViewEdgesIntersected { get; set; }

		public virtual dynamic AddWallSideLine(params object[] args)
		{
		    return null;
		}
	}

	/// <summary>
	/// A wall's faces by side; by number the sides run from the right face (0) over the axis (1) to
	/// the left face (2).
	/// </summary>
	public class WallSideDictionary : Dictionary<Wall.WallSideType, Wall.WallSide>
	{
		public Wall.WallSide this[int index]
		{
			get
			{
				if (index == 0)
					return this[Wall.WallSideType.Outside];
				if (index == 2)
					return this[Wall.WallSideType.Inside];
				throw new KeyNotFoundException("No wall side " + index + ".");
			}
		}
	}
}
