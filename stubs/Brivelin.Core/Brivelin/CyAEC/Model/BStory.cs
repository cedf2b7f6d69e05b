// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Clipper2Lib;

namespace Brivelin.CyAEC.Model
{
    /// <summary>A story of a building: its level and height, and its foils that hold its elements.</summary>
    [Serializable]
    public class BStory : AECModelNode, IAECModelNode, Brivelin.CyCore.Quantities.IAreaProvider, Brivelin.CyCore.Quantities.IVolumeProvider
    {
        private StoryProperties m_props = new StoryProperties();
        private BFoilShell m_foils;
        private Guid m_currentFoilGuid;

        public BStory(Document document, BBuilding building, StoryProperties props, double level)
            : this(document, building, props, level, true)
        {
        }

        /// <summary>A story at the given level; with createFoil it gets a first foil, which it is batched into.</summary>
        public BStory(Document document, BBuilding building, StoryProperties props, double level, bool createFoil)
            : base(document)
        {
            Parent = building;
            if (props != null)
            {
                m_props.CopyValuesFrom(props);
            }
            m_props.Level = level;
            m_foils = new BFoilShell(document);
            BaseObjectList.Add(m_foils);
            if (createFoil)
            {
                m_batchFoil = new BFoilAEC(document, this, m_props.ObjectName, null);
                m_foils.BaseObjectList.Add(m_batchFoil);
            }
        }

        protected BStory(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            m_props = (StoryProperties)info.GetValue("Props", typeof(StoryProperties));
            m_currentFoilGuid = (Guid)info.GetValue("CurrentFoil", typeof(Guid));
        }

        public override void OnDeserializationFinished()
        {
            foreach (IBaseObject child in BaseObjectList)
            {
                if (child is BFoilShell)
                {
                    m_foils = (BFoilShell)child;
                }
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Props", m_props);
            info.AddValue("CurrentFoil", CurrentFoil != null ? CurrentFoil.ObjectGuid : Guid.Empty);
        }

        public StoryProperties Props
        {
            get { return m_props; }
        }

        /// <summary>The outline of the story's walls seen from the top; tracing it needs the CAD engine, so the stand-in has none.</summary>
        public Brivelin.CyMath.Collections.Poly2List GetOutlineContours()
        {
            return new Brivelin.CyMath.Collections.Poly2List();
        }

        /// <summary>The name that dialogs and lists show for the story.</summary>
        public override string DialogTitle
        {
            get { return Name; }
        }

        public override string Name
        {
            get { return m_props.ObjectName; }
            set { m_props.ObjectName = value; }
        }

        public override double Level
        {
            get { return m_props.Level; }
        }

        public double Height
        {
            get { return m_props.Height; }
            set { m_props.Height = value; }
        }

        /// <summary>Takes a wall of the story's foil into the story's rooms and ceilings; finding them is the CAD engine's work.</summary>
        public void AddNewWall(Brivelin.CyAEC.Elements.BaseWall wall, Brivelin.CyCore.Collections.BaseObjectCollList newWalls)
        {
            UpdateRooms();
        }

        /// <summary>
        /// Finds the story's rooms anew from its walls: the areas that the walls enclose, the holes of the union of
        /// the walls' outlines in plan (bounded by their inner faces). A room found before keeps its properties in the
        /// first area that holds its middle or whose middle it holds; one that no area takes goes. The walls' segments
        /// then reference the rooms they bound.
        /// </summary>
        internal void UpdateRooms()
        {
            if (Document == null)
                return;
            List<BaseWall> walls = Document.GetAllObjects(this).OfType<BaseWall>().ToList();
            PathsD outlines = new PathsD();
            foreach (BaseWall wall in walls)
            {
                PathD path = new PathD(wall.TopViewEdges.Points.Select(p => new PointD(p.x, p.y)));
                if (path.Count < 3 || Math.Abs(Clipper.Area(path)) < 1e-9)
                    continue;
                if (!Clipper.IsPositive(path))
                    path.Reverse();
                outlines.Add(path);
            }
            List<BRoom> before = Rooms.Where(r => r.FromWalls).ToList();
            var rooms = new List<BRoom>();
            foreach (PathD hole in Clipper.BooleanOp(ClipType.Union, outlines, null, FillRule.NonZero, 6).Where(p => !Clipper.IsPositive(p)))
            {
                hole.Reverse();
                var contour = new Poly3(hole.Select(p => new Vector3(p.x, p.y, Level))) { Closed = true };
                var area = new Poly2(contour, Brivelin.CyMath.Util.AxisType.Z);
                BRoom room = before.FirstOrDefault(r =>
                {
                    var old = new Poly2(r.Contour, Brivelin.CyMath.Util.AxisType.Z);
                    return area.IsPointInside(old.GetCentroid()) || old.IsPointInside(area.GetCentroid());
                });
                if (room == null)
                {
                    room = new BRoom(Document, this) { FromWalls = true };
                    room.Props.ObjectName = "Room " + (Rooms.Count + 1);
                    room.Contour = contour;
                    // Its label, placed automatically at its middle.
                    var label = new BRoomText { Document = Document, Parent = room, TextProps = new Brivelin.CyCore.Text.TextProperties(typeof(BRoomText)) };
                    label.Transformation.MoveTo(area.GetCentroid().x, area.GetCentroid().y, Level);
                    room.BaseObjectList.Add(label);
                    Document.Insert(room, CurrentFoil, Document.UndoMode.WithoutUndo);
                }
                else
                {
                    before.Remove(room);
                    room.Contour = contour;
                    room.FireChangedEvent(false);
                }
                rooms.Add(room);
            }
            foreach (BRoom gone in before)
                Document.Remove(gone, Document.UndoMode.WithoutUndo);
            foreach (BaseWall wall in walls)
                wall.ReferenceRooms(rooms);
        }

        /// <summary>Fits the story's ceiling to its walls; the CAD engine's work.</summary>
        public void UpdateCeiling()
        {
        }

        /// <summary>The story's place in its building while it is taken out; -1 for none.</summary>
        public int ReInsertIndex { get; set; } = -1;

        /// <summary>The story's first foil (made with the story); null where it was made without one.</summary>
        public override BFoil Foil
        {
            get { return m_batchFoil; }
        }

        private BFoil m_batchFoil;

        /// <summary>The story's properties (name, level) in the properties dialog.</summary>
        public override System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner)
        {
            using (var dialog = new PropertiesDialog(m_props, m_props.ObjectName))
                return owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
        }

        /// <summary>Adds a foil to the story and makes it the current one.</summary>
        public void AddFoil(BFoil foil)
        {
            if (foil.Parent != null && foil.Parent != m_foils)
            {
                foil.Parent.BaseObjectList.Remove(foil);
            }
            if (!m_foils.BaseObjectList.Contains(foil))
            {
                m_foils.BaseObjectList.Add(foil);
            }
            CurrentFoil = foil;
            if (Document != null)
                Document.ListFoils();
        }

        /// <summary>Takes a foil out of the story.</summary>
        public void RemoveFoil(BFoil foil, bool removeFromBatch, Document.UndoMode undoMode)
        {
            if (!m_foils.BaseObjectList.Contains(foil))
            {
                return;
            }
            if (Document != null)
            {
                Document.Remove(foil, undoMode);
            }
            else
            {
                m_foils.BaseObjectList.Remove(foil);
            }
        }

        public BBuilding Building
        {
            get { return Parent as BBuilding; }
        }

        /// <summary>The story's foils (their BaseObjectList holds BFoil objects).</summary>
        public BFoilShell Foils
        {
            get { return m_foils; }
        }

        /// <summary>The foil new elements go into: the chosen one, else the first.</summary>
        public BFoil CurrentFoil
        {
            get
            {
                BFoil first = null;
                foreach (IBaseObject child in m_foils.BaseObjectList)
                {
                    var foil = child as BFoil;
                    if (foil == null)
                    {
                        continue;
                    }
                    if (foil.ObjectGuid == m_currentFoilGuid)
                    {
                        return foil;
                    }
                    first = first ?? foil;
                }
                return first;
            }
            set { m_currentFoilGuid = value != null ? value.ObjectGuid : Guid.Empty; }
        }

        /// <summary>The rooms in the story's foils.</summary>
        public Brivelin.CyAEC.Collections.RoomList Rooms
        {
            get
            {
                var rooms = new Brivelin.CyAEC.Collections.RoomList();
                foreach (IBaseObject foil in m_foils.BaseObjectList)
                {
                    foreach (IBaseObject child in foil.BaseObjectList)
                    {
                        if (child is BRoom)
                        {
                            rooms.Add((BRoom)child);
                        }
                    }
                }
                return rooms;
            }
        }

        /// <summary>The story's area: the contours of its rooms (its outline needs the CAD engine).</summary>
        public Brivelin.CyCore.Quantities.AreaResult GetAreaResult(params object[] parameters)
        {
            var polygons = new Brivelin.CyMath.Collections.Poly3ExList();
            foreach (BRoom room in Rooms)
            {
                polygons.AddRange(room.GetAreaResult(parameters).Polygons);
            }
            return new Brivelin.CyCore.Quantities.AreaResult(polygons);
        }

        /// <summary>The story's volume formula: its area times its height (its solid needs the CAD engine).</summary>
        public double GetArea(params object[] parameters)
        {
            return GetAreaResult(parameters).Area;
        }

        /// <summary>The volume of the story's rooms.</summary>
        public double GetVolume(params object[] parameters)
        {
            double volume = 0.0;
            foreach (BRoom room in Rooms)
                volume += room.GetVolume(parameters);
            return volume;
        }

        /// <summary>The story's ceiling: the first ceiling inserted into it, or null.</summary>
        public Brivelin.CyAEC.Elements.BaseCeiling GetCeiling()
        {
            foreach (IBaseObject child in GetAllChildren(this))
                if (child is Brivelin.CyAEC.Elements.BaseCeiling)
                    return (Brivelin.CyAEC.Elements.BaseCeiling)child;
            return null;
        }

        private static System.Collections.Generic.IEnumerable<IBaseObject> GetAllChildren(IBaseObject parent)
        {
            foreach (IBaseObject child in parent.BaseObjectList)
            {
                yield return child;
                foreach (IBaseObject grandChild in GetAllChildren(child))
                    yield return grandChild;
            }
        }

        public Brivelin.CyCore.Quantities.VolumeResult GetVolumeResult(params object[] parameters)
        {
            return new Brivelin.CyCore.Quantities.VolumeResult("(" + GetAreaResult(parameters).Formula + ") * " +
                Brivelin.CyCore.Quantities.FormulaCreator.Format(Height), null, null);
        }

		/// <summary>Makes the story the roof's story.</summary>
		public virtual void AddRoof(BaseRoof newRoof)
		{
			if (newRoof != null)
				newRoof.ParentStory = this;
		}

        /// <summary>The story's bottom or top level at the plan position (the story is level throughout).</summary>
        public virtual double LevelAtPos(Brivelin.CyMath.Vector2 position, StoryLevelType type, bool boolean)
        {
            return type == StoryLevelType.Top ? Level + Height : Level;
        }
	}
}
