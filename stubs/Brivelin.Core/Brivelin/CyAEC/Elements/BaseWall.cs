// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Brivelin.CyAEC.Elements
{
	[Serializable]
	public class BaseWall : AECElement, ISnapable, IReshapeable, Brivelin.CyCore.Quantities.IAreaProvider, Brivelin.CyCore.Quantities.IVolumeProvider
	{
		public BaseWall()
		{
		}

		public BaseWall(Document doc) : base(doc)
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
			// The wall keeps its own axis points (callers go on using theirs).
			CenterLine = new Line3(new Vector3(p1), new Vector3(p2));
			ParentStory = story;
			// The wall takes its own copies of the properties (they belong to it: their Parent).
			foreach (BaseProperties properties in props)
				objectProps.Add((BaseProperties)properties.Clone());
			Props = objectProps.GetTypedObject(typeof(BaseWallProperties)) as BaseWallProperties;
			LayoutProps = objectProps.GetTypedObject(typeof(BaseLayoutProperties)) as BaseLayoutProperties;
			if (Props != null)
				Height = Props.Height;
			if (LayoutProps != null)
				Thickness = LayoutProps.Thickness;
		}

		/// <summary>The wall's solid: its outline in plan raised from its story's level by its height.</summary>
		public override void ConstructSolidGeometry()
		{
			ClearSolidGeometry();
			Poly2 outline = TopViewEdges;
			if (outline.Points.Count < 3 || HeightValue <= 0)
				return;
			var solid = new Brivelin.CySolid.Solid();
			solid.Sweep(new Poly3(outline, Level) { Closed = true }, new Vector3(0, 0, HeightValue));
			solids.Add(solid);
		}

		/// <summary>The wall's node, from its solid built anew.</summary>
		public override Brivelin.CyVisu.Public.ISceneNode CreateVisualizationObject()
		{
			ConstructSolidGeometry();
			return base.CreateVisualizationObject();
		}

		/// <summary>Updates the wall's inner segments after its joints changed: the CAD engine's work.</summary>
		public virtual void UpdateInnerSegmentData()
		{
		}

		public virtual BaseLayoutProperties LayoutProps { get; set; }

		/// <summary>The wall takes its edited properties: its height, and its layers' thickness.</summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);
			if (Props != null)
				Height = Props.Height;
			if (LayoutProps != null)
				Thickness = LayoutProps.Thickness;
		}

		public virtual Line3 CenterLine { get; set; }

		public virtual BaseWallProperties Props { get; set; }

		public virtual double Height { get; set; }

		public virtual double Thickness { get; set; }

		/// <summary>The wall's two faces, from its centre line and thickness (none without a centre line), outside first; each has one segment, the whole face.</summary>
		public WallSideDictionary WallSides
		{
			get
			{
				// The same faces while the wall keeps its axis, thickness and height (callers compare them).
				Brivelin.CyMath.Geo3D.Line3 center = CenterLine as Brivelin.CyMath.Geo3D.Line3;
				string shape = center == null ? string.Empty : string.Join(";", center.p1.x, center.p1.y, center.p1.z, center.p2.x, center.p2.y, center.p2.z, Thickness, HeightValue);
				if (wallSides != null && shape == wallSidesShape)
					return wallSides;
				var sides = new WallSideDictionary();
				wallSides = sides;
				wallSidesShape = shape;
				if (center != null)
				{
					foreach (Wall.WallSideType type in new[] { Wall.WallSideType.Outside, Wall.WallSideType.Inside })
					{
						var side = new Wall.WallSide(center, Thickness, type);
						side.Segments.Add(new Wall.WallSegment(new Vector2(side.Line.p1.x, side.Line.p1.y), new Vector2(side.Line.p2.x, side.Line.p2.y), HeightValue));
						sides[type] = side;
					}
				}
				return sides;
			}
		}

		[NonSerialized]
		private WallSideDictionary wallSides;

		[NonSerialized]
		private string wallSidesShape;

		/// <summary>The story the wall stands on.</summary>
		public virtual BStory ParentStory
		{
			get
			{
				if (parentStory != null)
					return parentStory;
				// A wall inserted without its story: the story of the foil it is in.
				IBaseObject parent = Container;
				while (parent != null && !(parent is BStory))
					parent = BaseObject.ContainerOf(parent);
				return parent as BStory;
			}
			set { parentStory = value; }
		}

		private BStory parentStory;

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

		/// <summary>The centre line, when it is set as a 3D line.</summary>
		private Line3 Axis
		{
			get { return CenterLine as Line3; }
		}

		private double HeightValue
		{
			get { return Height; }
		}

		/// <summary>The wall's outline in plan: kept while the wall keeps its sides (a tool may write a joined outline into it), else built from them.</summary>
		public virtual Poly2 TopViewEdges
		{
			get
			{
				if (topViewEdges != null && topViewEdgesSides == WallSides)
					return topViewEdges;
				topViewEdgesSides = WallSides;
				var points = new List<Vector2>();
				foreach (WallSide side in WallSides)
				{
					points.Add(new Vector2(side.Line.p1));
					points.Add(new Vector2(side.Line.p2));
				}
				if (points.Count == 4)
					points.Reverse(2, 2);
				return topViewEdges = new Poly2(points);
			}
		}

		[NonSerialized]
		private Poly2 topViewEdges;

		[NonSerialized]
		private WallSideDictionary topViewEdgesSides;

		/// <summary>The wall's plan outline.</summary>
		public override Poly2 GetPoly2D(ViewMan2D viewMan)
		{
			return new Poly2(TopViewEdges);
		}

		/// <summary>A wall may be reshaped in every way.</summary>
		public virtual bool IsModifiableBy(ReshapeModifications modification)
		{
			return true;
		}

		/// <summary>What a reshape changes: the centre line.</summary>
		public virtual IGeo3D GeometricData
		{
			get { return CenterLine; }
		}

		/// <summary>
		/// Each face's segments anew from the rooms of the wall's story: each stretch of the face that bounds a room
		/// references it; a face that bounds no room is one segment that faces none (outside).
		/// </summary>
		internal void ReferenceRooms(List<BRoom> rooms)
		{
			foreach (WallSide side in WallSides)
			{
				Vector2 start = new Vector2(side.Line.p1);
				Vector2 direction = new Vector2(side.Line.p2) - start;
				double length = start.GetDistanceTo(new Vector2(side.Line.p2));
				if (length < 1e-9)
					continue;
				direction = direction / length;
				Func<Vector2, double> along = p => (p.x - start.x) * direction.x + (p.y - start.y) * direction.y;
				Func<Vector2, double> across = p => Math.Abs((p.x - start.x) * direction.y - (p.y - start.y) * direction.x);
				var segments = new List<WallSegment>();
				foreach (BRoom room in rooms)
				{
					List<Vector3> points = room.Contour.Points;
					for (int i = 0; i < points.Count; i++)
					{
						Vector2 p = new Vector2(points[i]), q = new Vector2(points[(i + 1) % points.Count]);
						if (across(p) > 1e-6 || across(q) > 1e-6)
							continue;
						double from = Math.Max(0.0, Math.Min(along(p), along(q))), to = Math.Min(length, Math.Max(along(p), along(q)));
						if (to - from > 1e-6)
							segments.Add(new WallSegment(start + direction * from, start + direction * to, HeightValue) { Reference = room });
					}
				}
				if (segments.Count == 0)
					segments.Add(new WallSegment(start, new Vector2(side.Line.p2), HeightValue));
				side.Segments = segments.OrderBy(segment => along(segment.p1)).ToList();
			}
		}

		/// <summary>The segments of both sides (those facing rooms among them).</summary>
		public virtual List<WallSegment> GetRoomSegments()
		{
			var segments = new List<WallSegment>();
			foreach (WallSide side in WallSides)
				segments.AddRange(side.Segments);
			return segments;
		}

		/// <summary>The face of a segment: the segment raised from the wall's foot to its height, its openings cut out.</summary>
		public virtual Poly3Ex GetWallSegmentFacePoly(WallSegment segment, bool roomSide)
		{
			return FacePoly(segment, true);
		}

		/// <summary>
		/// The face of a segment, with a hole for each opening of the wall within it (openings go through the wall: both
		/// sides): its width about its position along the segment, from its parapet height up by its height.
		/// </summary>
		private Poly3Ex FacePoly(WallSegment segment, bool withOpenings)
		{
			double z = Level;
			var face = new Poly3Ex(new Poly3(new[]
			{
				new Vector3(segment.p1, z), new Vector3(segment.p2, z),
				new Vector3(segment.p2, z + segment.Height), new Vector3(segment.p1, z + segment.Height)
			}));
			double length = segment.p1.GetDistanceTo(segment.p2);
			if (!withOpenings || length < 1e-9)
				return face;
			Vector2 direction = (segment.p2 - segment.p1) / length;
			foreach (BaseOpening opening in Children.OfType<BaseOpening>())
			{
				Vector3 position = ((Transform3D)opening.Transformation).ExtractTranslate();
				double along = (position.x - segment.p1.x) * direction.x + (position.y - segment.p1.y) * direction.y;
				double from = Math.Max(0.0, along - opening.Width / 2), to = Math.Min(length, along + opening.Width / 2);
				double bottom = Math.Max(0.0, opening.Level - z), top = Math.Min(segment.Height, bottom + opening.Height);
				if (to - from < 1e-9 || top - bottom < 1e-9)
					continue;
				Vector2 left = segment.p1 + direction * from, right = segment.p1 + direction * to;
				// From a top corner, which lies inside the face unless the opening reaches the face's top.
				face.AddHole(new Poly3(new[] { new Vector3(left, z + top), new Vector3(right, z + top), new Vector3(right, z + bottom), new Vector3(left, z + bottom) }));
			}
			return face;
		}

		/// <summary>The faces of a side, openings cut out when asked (the layer and the inversion change nothing in the stand-in).</summary>
		public virtual Poly3ExList GetWallSideFacePolys(WallFaceLocation location, int layerIndex, bool inverted, bool withOpenings)
		{
			var faces = new Poly3ExList();
			foreach (WallSide side in WallSides)
				if (side.Location == location)
					foreach (WallSegment segment in side.Segments)
						faces.Add(FacePoly(segment, withOpenings));
			return faces;
		}

		/// <summary>The faces of the side at the position <paramref name="sideIndex"/> of <see cref="WallSides"/>.</summary>
		public virtual Poly3ExList GetWallSideFacePolys(int sideIndex, int layerIndex, bool inverted, bool withOpenings)
		{
			WallSideDictionary sides = WallSides;
			return sideIndex >= 0 && sideIndex < sides.Count
				? GetWallSideFacePolys(((List<WallSide>)sides)[sideIndex].Location, layerIndex, inverted, withOpenings)
				: new Poly3ExList();
		}

		/// <summary>The walls of the story above (or below) whose outlines overlap this wall's in plan.</summary>
		public virtual List<BaseWall> GetWallsFromAdjacentStory(object filter, bool above, bool overlapping)
		{
			var walls = new List<BaseWall>();
			BStory story = ParentStory;
			if (story == null || story.Building == null)
				return walls;
			List<BStory> stories = story.Building.Stories;
			int index = stories.IndexOf(story) + (above ? 1 : -1);
			if (index < 0 || index >= stories.Count)
				return walls;
			BBox2 box = TopViewEdges.GetBBox();
			foreach (BaseWall wall in FindWalls(stories[index]))
			{
				BBox2 other = wall.TopViewEdges.GetBBox();
				if (!box.IsEmpty && !other.IsEmpty && box.min.x <= other.max.x && other.min.x <= box.max.x && box.min.y <= other.max.y && other.min.y <= box.max.y)
					walls.Add(wall);
			}
			return walls;
		}

		private static IEnumerable<BaseWall> FindWalls(IBaseObject parent)
		{
			foreach (IBaseObject child in parent.BaseObjectList)
			{
				if (child is BaseWall)
					yield return (BaseWall)child;
				foreach (BaseWall wall in FindWalls(child))
					yield return wall;
			}
		}

		/// <summary>The wall's volume: length by thickness by height.</summary>
		public virtual double GetVolume(params object[] parameters)
		{
			return Length * Thickness * HeightValue;
		}

		public Brivelin.CyCore.Quantities.VolumeResult GetVolumeResult(params object[] parameters)
		{
			return new Brivelin.CyCore.Quantities.VolumeResult(string.Join(" * ", new[] { Length, Thickness, HeightValue }.Select(Brivelin.CyCore.Quantities.FormulaCreator.Format)), null, null);
		}

		/// <summary>The wall's side area: its outside face (its inside face for <see cref="WallAreaType.InsideStru"/>), openings cut out.</summary>
		public Brivelin.CyCore.Quantities.AreaResult GetAreaResult(params object[] parameters)
		{
			bool inside = parameters != null && parameters.Length > 0 && Equals(parameters[0], WallAreaType.InsideStru);
			return new Brivelin.CyCore.Quantities.AreaResult(GetWallSideFacePolys(inside ? WallFaceLocation.Internal : WallFaceLocation.External, 0, false, true));
		}

		public double GetArea(params object[] parameters)
		{
			return GetAreaResult(parameters).Area;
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

		/// <summary>ISnapable asks for it; a wall names no snap points of its own (nothing in the project reads it).</summary>
		public virtual SnapOptions SnapOptions
		{
			get { return SnapOptions.None; }
		}

		public virtual Brivelin.CyMath.Collections.Vector3List RestrictedDirs { get; } = new Brivelin.CyMath.Collections.Vector3List();

		/// <summary>The wall's axis is what a point snaps on.</summary>
		public virtual IGeo3D GetSnapGeo(ViewMan viewMan = null)
		{
			return CenterLine as IGeo3D;
		}

		public virtual List<Type> IncludeSnapTypes { get; } = new List<Type>();

		/// <summary>The new centre line of the reshape data becomes the wall's axis.</summary>
		public override void Reshape(BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
		{
			Line3 line = reshapeData.newGeo as Line3;
			if (line != null)
				CenterLine = new Line3(new Vector3(line.p1), new Vector3(line.p2));
		}

		/// <summary>Moves the wall's centre line, which its sides, outline and solid are built from, by the translation.</summary>
		public override void Move(Vector3 translation, bool createUndoEntry)
		{
			if (createUndoEntry && Document != null)
				Document.DocUndoManager.AddElement(this);
			CenterLine = new Line3(CenterLine.p1 + translation, CenterLine.p2 + translation);
		}

		/// <summary>Transforms the wall's centre line, which its sides, outline and solid are built from (and its children).</summary>
		public override void Transform(Matrix4 matrix, bool createUndoEntry)
		{
			base.Transform(matrix, createUndoEntry);
			var line = new Line3(new Vector3(CenterLine.p1), new Vector3(CenterLine.p2));
			line.Transform(matrix);
			CenterLine = line;
		}

		/// <summary>Takes back the outline's joints: the outline is built from the axis again.</summary>
		public virtual void Reset()
		{
			topViewEdges = null;
		}

		/// <summary>Puts the wall's 3D cursor along the line into the node: rendering, the CAD engine's; none is made.</summary>
		public virtual bool AddCursor3D(Line3 line, Brivelin.CyVisu.Public.IGeometryNode node)
		{
		    return false;
		}

		/// <summary>The outlines that draw the wall's cursor along the line: drawing, the CAD engine's; none.</summary>
		public virtual Poly3ExList CursorPolys(Line3 line, IViewMapGeo viewMap)
		{
		    return new Poly3ExList();
		}

		/// <summary>The wall's inside face.</summary>
		public virtual WallSide GetInnerWallSide()
		{
		    return WallSides[WallSideType.Inside];
		}

		/// <summary>The level of the wall's foot.</summary>
		public virtual double LowerLevel
		{
		    get { return Level; }
		}

		/// <summary>Whether the wall is joined fixed to another wall at either end.</summary>
		public bool HasFixedIntersection()
		{
		    return FixedIntersectedWallBeginning != null || FixedIntersectedWallEnd != null;
		}

		/// <summary>Whether the wall is joined fixed to another wall at its beginning (or its end).</summary>
		public bool HasFixedIntersection(bool atBeginning)
		{
		    return (atBeginning ? FixedIntersectedWallBeginning : FixedIntersectedWallEnd) != null;
		}

		/// <summary>Whether the wall is joined fixed to the other wall.</summary>
		public bool HasFixedIntersection(BaseWall wall)
		{
		    return wall != null && (FixedIntersectedWallBeginning == wall || FixedIntersectedWallEnd == wall);
		}

		/// <summary>The wall joined fixed at the beginning (Front) or the end (Back), or null.</summary>
		public BaseWall GetConnectedWall(IntersectionLocation location)
		{
		    return location == IntersectionLocation.Front ? FixedIntersectedWallBeginning : location == IntersectionLocation.Back ? FixedIntersectedWallEnd : null;
		}

		/// <summary>Whether the wall shows its outline's edges (while a wall tool works on it).</summary>
		public virtual bool ShowTopViewEdges { get; set; }

		/// <summary>Builds the wall's geometry anew (its solid).</summary>
		public virtual void Rebuild(bool intersect, bool update)
		{
		    ConstructSolidGeometry();
		}

		/// <summary>Lets go of the fixed joint at the wall's beginning (Front) or end (Back), on both walls.</summary>
		public virtual void DisconnectFixedIntersection(IntersectionLocation location)
		{
		    BaseWall other = GetConnectedWall(location);
		    if (location == IntersectionLocation.Front)
		        FixedIntersectedWallBeginning = null;
		    else if (location == IntersectionLocation.Back)
		        FixedIntersectedWallEnd = null;
		    if (other != null && other.FixedIntersectedWallBeginning == this)
		        other.FixedIntersectedWallBeginning = null;
		    if (other != null && other.FixedIntersectedWallEnd == this)
		        other.FixedIntersectedWallEnd = null;
		}

		/// <summary>Lets go of the fixed joints with the wall.</summary>
		public virtual void DisconnectFixedIntersection(BaseWall wall)
		{
		    if (FixedIntersectedWallBeginning == wall)
		        DisconnectFixedIntersection(IntersectionLocation.Front);
		    if (FixedIntersectedWallEnd == wall)
		        DisconnectFixedIntersection(IntersectionLocation.Back);
		}

		/// <summary>The wall joined fixed at the wall's beginning, or null.</summary>
		public virtual BaseWall FixedIntersectedWallBeginning { get; set; }

		/// <summary>The wall joined fixed at the wall's end, or null.</summary>
		public virtual BaseWall FixedIntersectedWallEnd { get; set; }

		/// <summary>Joins the wall fixed at its location to the other wall at the other's location.</summary>
		public virtual void ConnectFixedIntersection(IntersectionLocation location, BaseWall wall, IntersectionLocation wallLocation)
		{
		    if (location == IntersectionLocation.Front)
		        FixedIntersectedWallBeginning = wall;
		    else if (location == IntersectionLocation.Back)
		        FixedIntersectedWallEnd = wall;
		    if (wallLocation == IntersectionLocation.Front)
		        wall.FixedIntersectedWallBeginning = this;
		    else if (wallLocation == IntersectionLocation.Back)
		        wall.FixedIntersectedWallEnd = this;
		}

		/// <summary>Brings the length up to the centre line: the stand-in's length is the centre line's, nothing to do.</summary>
		public virtual void AdjustLength()
		{
		}

		/// <summary>The level of the wall's top.</summary>
		public virtual double UpperLevel
		{
		    get { return Level + HeightValue; }
		}

		/// <summary>Builds the wall's geometry (its solid) before its joints.</summary>
		public virtual void BuildPrimalGeometry(bool update)
		{
		    ConstructSolidGeometry();
		}

		/// <summary>The outline in plan after the joints with other walls: their corners are the CAD engine's, the outline is the plain one.</summary>
		public virtual Poly2 TopViewEdgesIntersected
		{
		    get { return TopViewEdges; }
		}

		/// <summary>Draws the side line of the numeric input: drawing, the CAD engine's; none.</summary>
		public virtual void AddWallSideLine(WallSideNumInput side, bool update)
		{
		}
	}

	/// <summary>
	/// A wall's faces in order, and by side; by number the sides run from the right face (0) over the
	/// axis (1) to the left face (2).
	/// </summary>
	public class WallSideDictionary : List<Wall.WallSide>
	{
		public Wall.WallSide this[Wall.WallSideType type]
		{
			get
			{
				Wall.WallSide side = Find(s => s.Type == type);
				if (side == null)
					throw new KeyNotFoundException("No wall side " + type + ".");
				return side;
			}
			set
			{
				RemoveAll(s => s.Type == type);
				Add(value);
			}
		}

		public new Wall.WallSide this[int index]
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
