// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Quantities;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Model
{
    /// <summary>
    /// A room of a story; its floor is its area in plan. It measures every area type on its contour and
    /// its volumes as that area times the story's height (the deductions that depend on the walls need the
    /// CAD engine).
    /// </summary>
    [Serializable]
    public class BRoom : BaseObject, IAreaProvider, IVolumeProvider
    {
        protected BRoom(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>Which area of a room is measured.</summary>
        public enum AreaType
        {
            Net,
            Projected,
            Net_Structural,
            Gross_A,
            Gross_B,
            Cut,
            ContourFloorNet,
            Din277,
            ContourContactSurfaceWoFlv
        }

        /// <summary>Which volume of a room is measured.</summary>
        public enum VolumeType
        {
            Net,
            Gross,
            Contour,
            Din277
        }

        private RoomProperties props = new RoomProperties();

        public BRoom(Document document, BStory story) : base(document)
        {
            Story = story;
            Floor = new BaseFloor(document, this);
        }

        public RoomProperties Props
        {
            get { return props; }
        }

        public BaseFloor Floor { get; private set; }

        public BStory Story { get; private set; }

        /// <summary>The room's outline in plan.</summary>
        public Poly3 Contour { get; set; } = new Poly3();

        /// <summary>How the room's area counts (boundary type, room type, contribution factor).</summary>
        public RoomAreaProperties AreaProps
        {
            get
            {
                RoomAreaProperties areaProps = objectProps.GetTypedObject(typeof(RoomAreaProperties)) as RoomAreaProperties;
                if (areaProps == null)
                {
                    areaProps = new RoomAreaProperties();
                    objectProps.Add(areaProps);
                }
                return areaProps;
            }
        }

        public override string DialogTitle
        {
            get { return props.ObjectName; }
        }

        public double GetArea(params object[] parameters)
        {
            return GetAreaResult(parameters).Area;
        }

        /// <summary>The length of the room's outline.</summary>
        public double GetLength()
        {
            return Contour.Length;
        }

        /// <summary>The walls of the room's story with a face segment that borders the room (references it, as the story's rooms set them).</summary>
        public Brivelin.CyCore.Collections.BaseObjectCollList GetWalls()
        {
            var walls = new Brivelin.CyCore.Collections.BaseObjectCollList();
            if (Story == null)
                return walls;
            foreach (IBaseObject child in FindAll(Story))
            {
                var wall = child as BaseWall;
                if (wall != null && !walls.Contains(wall) && wall.GetRoomSegments().Exists(segment => segment.Reference == this))
                    walls.Add(wall);
            }
            return walls;
        }

        private static System.Collections.Generic.IEnumerable<IBaseObject> FindAll(IBaseObject parent)
        {
            foreach (IBaseObject child in parent.BaseObjectList)
            {
                yield return child;
                foreach (IBaseObject grandChild in FindAll(child))
                    yield return grandChild;
            }
        }

        /// <summary>The room's label: its first child text, or null.</summary>
        public BRoomText FindChildText()
        {
            foreach (IBaseObject child in BaseObjectList)
                if (child is BRoomText)
                    return (BRoomText)child;
            return null;
        }

        public AreaResult GetAreaResult(params object[] parameters)
        {
            Poly3ExList polygons = new Poly3ExList();
            if (Contour.PointCount >= 3)
            {
                polygons.Add(new Poly3Ex(Contour));
            }
            return new AreaResult(polygons);
        }

        /// <summary>The room's height: its story's.</summary>
        private double Height
        {
            get { return Story != null ? Story.Height : 0.0; }
        }

        public double GetVolume(params object[] parameters)
        {
            return GetAreaResult(parameters).Area * Height;
        }

        /// <summary>The volume's formula; the room's solid needs the CAD engine, so the result has none.</summary>
        public VolumeResult GetVolumeResult(params object[] parameters)
        {
            AreaResult area = GetAreaResult(parameters);
            return new VolumeResult("(" + area.Formula + ") * " + FormulaCreator.Format(Height), null, null);
        }

        public BBuilding Building
        {
            get { return Story != null ? Story.Building : null; }
        }

        /// <summary>Tells the document that the room changed, so that views and lists follow.</summary>
        public void FireChangedEvent(bool redraw)
        {
            if (Document != null)
                Document.OnBaseObjectModified(this, BaseObjectEventDescription.Set, null);
        }

        /// <summary>Whether the story found the room from its walls (and finds it anew when they change).</summary>
        internal bool FromWalls { get; set; }

        public virtual RoomLabelProperties LabelProps { get; set; } = new RoomLabelProperties();
    }
}
