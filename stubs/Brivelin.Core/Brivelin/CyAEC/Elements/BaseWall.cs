// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A wall: a straight piece between two points of its axis, standing on a story, with its
	/// wall and layout properties.
	/// </summary>
	public class BaseWall : AECElement, ISnapable
	{
		public BaseWall()
		{
		}

		/// <summary>
		/// A wall from p1 to p2 on the story. The properties are copied out of the list handed
		/// (wall, layout and any further ones).
		/// </summary>
		public BaseWall(Document doc, BStory story, Vector3 p1, Vector3 p2, double bottomOffset, double topOffset, BasePropertiesCollList properties)
			: base(doc)
		{
			ParentStory = story;
			StartPoint = new Vector3(p1);
			EndPoint = new Vector3(p2);
			BottomOffset = bottomOffset;
			TopOffset = topOffset;
			AdditionalProperties = new List<BaseProperties>();
			if (properties != null)
			{
				foreach (BaseProperties property in properties)
				{
					BaseProperties copy = property.Clone() as BaseProperties ?? property;
					if (copy is BaseWallProperties && Props == null)
						Props = copy;
					else if (copy is BaseLayoutProperties && LayoutProps == null)
						LayoutProps = (BaseLayoutProperties)copy;
					else
						AdditionalProperties.Add(copy);
				}
			}
			if (Props != null)
			{
				Thickness = Props.Thickness;
				Height = Props.Height;
			}
		}

		public virtual BaseLayoutProperties LayoutProps { get; set; }

		public virtual dynamic CenterLine
		{
			get { return StartPoint == null || EndPoint == null ? null : new Line3(StartPoint, EndPoint); }
			set { }
		}

		public virtual dynamic Props { get; set; }

		public virtual dynamic Height { get; set; }

		public virtual double Thickness { get; set; }

		/// <summary>The further properties handed to the wall besides its wall and layout properties.</summary>
		public List<BaseProperties> AdditionalProperties { get; private set; }

		/// <summary>The start of the wall's axis.</summary>
		public Vector3 StartPoint { get; set; }

		/// <summary>The end of the wall's axis.</summary>
		public Vector3 EndPoint { get; set; }

		public double BottomOffset { get; set; }

		public double TopOffset { get; set; }

		/// <summary>The story the wall stands on.</summary>
		public virtual BStory ParentStory { get; set; }

		/// <summary>The length of the wall's axis.</summary>
		public virtual double Length
		{
			get { return StartPoint == null || EndPoint == null ? 0.0 : EndPoint.Subtracted(StartPoint).Length; }
			set { EndPoint = StartPoint.AddedToPoint(Direction.Scaled(value)); }
		}

		/// <summary>The unit direction of the wall's axis, from start to end.</summary>
		public virtual Vector3 Direction
		{
			get { return EndPoint.Subtracted(StartPoint).Normalized(); }
		}

		/// <summary>An interim wall (numeric refinish) is replaced once the input ends.</summary>
		public virtual bool IsInterim { get; set; }

		public bool intersectAtBeginning = true;

		public bool intersectAtEnd = true;

		/// <summary>The walls this wall meets.</summary>
		public List<IntersectionWall> intersectedWalls = new List<IntersectionWall>();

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

		public virtual dynamic TransparentVisualization { get; set; }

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

		public virtual dynamic WallSides { get; set; }

		/// <summary>Any object may snap on a wall.</summary>
		public virtual bool CheckValid(ISnapable otherSnabObject)
		{
			return true;
		}

		public virtual SnapOptions SnapOptions
		{
			get { return default(SnapOptions); }
		}

		public virtual Vector3List RestrictedDirs { get; } = new Vector3List();

		/// <summary>The wall's axis is what a point snaps on.</summary>
		public virtual IGeo3D GetSnapGeo(ViewMan viewMan = null)
		{
			return CenterLine as IGeo3D;
		}

		public virtual List<Type> IncludeSnapTypes { get; } = new List<Type>();
	}
}
