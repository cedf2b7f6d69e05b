// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyAEC.Collections;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Clipper2Lib;

namespace Brivelin.CyAEC.Model
{
    /// <summary>A building of a document's environment; its stories are its children, lowest first.</summary>
    [Serializable]
    public class BBuilding : BaseObject, IAECModelNode
    {
        private BuildingProperties m_props = new BuildingProperties();
        private Guid m_currentStoryGuid;

        public BBuilding(Document document, BEnvironment environment) : base(document)
        {
            Parent = environment;
        }

        protected BBuilding(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            m_props = (BuildingProperties)info.GetValue("Props", typeof(BuildingProperties));
            m_currentStoryGuid = (Guid)info.GetValue("CurrentStory", typeof(Guid));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Props", m_props);
            info.AddValue("CurrentStory", CurrentStory != null ? CurrentStory.ObjectGuid : Guid.Empty);
        }

        public BuildingProperties Props
        {
            get { return m_props; }
        }

        public override string Name
        {
            get { return m_props.ObjectName; }
            set { m_props.ObjectName = value; }
        }

        /// <summary>The building has no geometry of its own: the tools that move it hand its elements along with it.</summary>
        public override void Transform(Brivelin.CyMath.Matrix4 matrix, bool createUndoEntry)
        {
        }

        public ChildObjectList<BStory> Stories
        {
            get { return new ChildObjectList<BStory>(this); }
        }

        /// <summary>The story new elements go into: the chosen one, else the lowest.</summary>
        public BStory CurrentStory
        {
            get
            {
                List<BStory> stories = Stories;
                return stories.Find(s => s.ObjectGuid == m_currentStoryGuid) ?? (stories.Count > 0 ? stories[0] : null);
            }
            set { m_currentStoryGuid = value != null ? value.ObjectGuid : Guid.Empty; }
        }

        /// <summary>Adds a story on top of the highest one, with one foil.</summary>
        public BStory AddStory(StoryProperties props)
        {
            List<BStory> stories = Stories;
            BStory top = stories.Count > 0 ? stories[stories.Count - 1] : null;
            double level = top != null ? top.Level + top.Height : m_props.BaseLevel;
            var story = new BStory(Document, this, props, level);
            Document.Insert(story, this, Document.UndoMode.Standard);
            return story;
        }

        public void RemoveStory(BStory story)
        {
            Document.Remove(story, Document.UndoMode.Standard);
        }

        /// <summary>Takes the story out of the building; with rememberIndex it keeps its place for AddStory.</summary>
        public void RemoveStory(BStory story, bool rememberIndex)
        {
            RemoveStory(story, rememberIndex, false);
        }

        public void RemoveStory(BStory story, bool rememberIndex, bool withUndo)
        {
            int index = Stories.IndexOf(story);
            if (rememberIndex)
            {
                story.ReInsertIndex = index;
            }
            if (index < 0)
            {
                return;
            }
            if (withUndo)
            {
                Document.Remove(story, Document.UndoMode.Standard);
            }
            else
            {
                BaseObjectList.Remove(story);
            }
            if (m_currentStoryGuid == story.ObjectGuid)
            {
                CurrentStory = null;
            }
        }

        /// <summary>Puts a story into the building: at its remembered place, else on top.</summary>
        public void AddStory(BStory story)
        {
            ChildObjectList<BStory> stories = Stories;
            if (stories.Contains(story))
            {
                return;
            }
            int index = story.ReInsertIndex >= 0 && story.ReInsertIndex <= stories.Count ? story.ReInsertIndex : stories.Count;
            if (story.Parent != null && story.Parent != this)
            {
                story.Parent.BaseObjectList.Remove(story);
            }
            stories.Insert(index, story);
            CurrentStory = story;
        }

        /// <summary>Adds a new story above or below the story the properties name, and makes it current.</summary>
        public BStory AddStory(StoryTransferProperties transferProperties)
        {
            ChildObjectList<BStory> stories = Stories;
            int index = stories.IndexOf(transferProperties.SourceStory);
            index = index < 0 ? stories.Count : (transferProperties.Above ? index + 1 : index);
            var story = new BStory(Document, this, transferProperties.StoryProps, transferProperties.StoryProps.Level);
            story.ReInsertIndex = index;
            AddStory(story);
            return story;
        }

        [NonSerialized] private ApartmentList m_apartments = new ApartmentList();

        public ApartmentList Apartments
        {
            get { return m_apartments ?? (m_apartments = new ApartmentList()); }
        }

        public BApartment CurrentApartment { get; set; }

        /// <summary>Adds an apartment with the given properties.</summary>
        public BApartment AddApartment(ApartmentProperties props)
        {
            var apartment = new BApartment(Document, this, props);
            Apartments.Add(apartment);
            return apartment;
        }

        /// <summary>The building's area: the areas of its stories.</summary>
        /// <summary>The height of the building: its stories' heights together.</summary>
        public double GetHeight()
        {
            double height = 0.0;
            foreach (BStory story in Stories)
                height += story.Height;
            return height;
        }

        /// <summary>The volume of the building's stories.</summary>
        public double GetVolume()
        {
            double volume = 0.0;
            foreach (BStory story in Stories)
                volume += story.GetVolume();
            return volume;
        }

        public Brivelin.CyCore.Quantities.AreaResult GetAreaResult(params object[] parameters)
        {
            var polygons = new Brivelin.CyMath.Collections.Poly3ExList();
            foreach (BStory story in Stories)
            {
                polygons.AddRange(story.GetAreaResult(parameters).Polygons);
            }
            return new Brivelin.CyCore.Quantities.AreaResult(polygons);
        }

        /// <summary>The building's plan area: of the story, or (null) of all its stories.</summary>
        public double GetArea(BStory story)
        {
            return story != null ? story.GetAreaResult().Area : GetAreaResult().Area;
        }

        /// <summary>
        /// The body of the building's outline: the outer faces of its stories' walls in plan (their outlines joined,
        /// where two walls' ends meet the corner between their faces filled out to where the faces meet, holes left
        /// out), from its lowest story's level up to the top of its highest; null without walls.
        /// </summary>
        public Brivelin.CySolid.Solid GetOutlineSolid()
        {
            List<BStory> stories = Stories;
            var walls = stories.SelectMany(s => Document.GetAllObjects(s)).OfType<Brivelin.CyAEC.Elements.BaseWall>()
                .Where(w => !(w is Brivelin.CyAEC.Elements.BaseStripFoundation) && !w.IsInterim && w.CenterLine is Brivelin.CyMath.Geo3D.Line3).ToList();
            var outlines = new PathsD();
            foreach (var wall in walls)
            {
                outlines.Add(new PathD(wall.TopViewEdges.Points.Select(p => new PointD(p.x, p.y))));
                var axis = (Brivelin.CyMath.Geo3D.Line3)wall.CenterLine;
                foreach (var other in walls.Where(o => o != wall))
                {
                    var otherAxis = (Brivelin.CyMath.Geo3D.Line3)other.CenterLine;
                    foreach (var end in new[] { axis.p1, axis.p2 })
                        foreach (var otherEnd in new[] { otherAxis.p1, otherAxis.p2 })
                            if (new Brivelin.CyMath.Vector2(end).GetDistanceTo(new Brivelin.CyMath.Vector2(otherEnd)) < 1e-6)
                                outlines.Add(JointCorner(new Brivelin.CyMath.Vector2(end), axis, wall.Thickness, otherAxis, other.Thickness));
                }
            }
            outlines = new PathsD(outlines.Where(p => p.Count >= 3 && Math.Abs(Clipper.Area(p)) > 1e-9).Select(p => Clipper.IsPositive(p) ? p : Clipper.ReversePath(p)));
            if (outlines.Count == 0)
                return null;
            double bottom = stories.Min(s => s.Level), top = stories.Max(s => s.Level + s.Height);
            var solid = new Brivelin.CySolid.Solid();
            foreach (PathD outline in Clipper.BooleanOp(ClipType.Union, outlines, null, FillRule.NonZero, 6).Where(Clipper.IsPositive))
            {
                var part = new Brivelin.CySolid.Solid();
                part.Sweep(new Brivelin.CyMath.Geo3D.Poly3(outline.Select(p => new Brivelin.CyMath.Vector3(p.x, p.y, bottom))) { Closed = true }, new Brivelin.CyMath.Vector3(0, 0, top - bottom));
                solid.Union(part);
            }
            return solid;
        }

        /// <summary>
        /// Where two walls' ends meet at the point: the corner between the end, the two outer faces' ends and the
        /// point where those faces meet (empty for walls in one line).
        /// </summary>
        private static PathD JointCorner(Brivelin.CyMath.Vector2 end, Brivelin.CyMath.Geo3D.Line3 axis, double thickness, Brivelin.CyMath.Geo3D.Line3 otherAxis, double otherThickness)
        {
            Func<Brivelin.CyMath.Geo3D.Line3, Brivelin.CyMath.Vector2> away = a =>
            {
                var p1 = new Brivelin.CyMath.Vector2(a.p1);
                var p2 = new Brivelin.CyMath.Vector2(a.p2);
                return (p1.GetDistanceTo(end) < p2.GetDistanceTo(end) ? p2 - p1 : p1 - p2).Normalized();
            };
            var d1 = away(axis);
            var d2 = away(otherAxis);
            double cross = d1.x * d2.y - d1.y * d2.x;
            if (Math.Abs(cross) < 1e-9)
                return new PathD();
            // Each outer face lies on the side of its wall turned away from the other wall.
            var a1 = end + new Brivelin.CyMath.Vector2(d1.y, -d1.x) * (Math.Sign(cross) * thickness / 2);
            var a2 = end + new Brivelin.CyMath.Vector2(-d2.y, d2.x) * (Math.Sign(cross) * otherThickness / 2);
            double t = ((a2.x - a1.x) * d2.y - (a2.y - a1.y) * d2.x) / cross;
            var meet = a1 + d1 * t;
            return new PathD(new[] { end, a1, meet, a2 }.Select(p => new PointD(p.x, p.y)));
        }

        public new DialogResult ShowDialog()
        {
            return PropertiesDialog.Show(m_props, m_props.ObjectName);
        }

        /// <summary>
        /// The objects of the foil that others refer to without being their parent; the stand-in's model
        /// keeps no references beside the object tree, so there are none.
        /// </summary>
        public virtual BaseObjectCollList CollectOneWayReferences(BFoil foil, StoryTransferProperties trafo)
        {
            return new BaseObjectCollList();
        }

        /// <summary>Puts a copy of the object into the new foil (the foil's plane gives its level).</summary>
        public virtual void CopyObjectToNewFoil(BaseObject baseObject, StoryTransferProperties trafo, BFoil newFoil, BaseObjectCollList referenceObjects, GuidCollList cutLines, GuidCollList deleteParents)
        {
            var copy = baseObject.Clone() as BaseObject;
            if (copy == null)
                return;
            newFoil.BaseObjectList.Add(copy);
        }
    }
}
