// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
    /// <summary>A room of a story; its floor is its area in plan.</summary>
    [Serializable]
    public class BRoom : BaseObject
    {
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
    }
}
