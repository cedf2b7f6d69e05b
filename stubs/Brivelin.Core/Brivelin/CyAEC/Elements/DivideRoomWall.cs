// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A wall that only divides a room (no construction).</summary>
    [System.Serializable]
    public class DivideRoomWall : BaseWall
    {
        /// <summary>Reads the wall as its base wrote it (undo copies).</summary>
        protected DivideRoomWall(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public DivideRoomWall()
        {
        }

        public DivideRoomWall(Document doc, BStory story, Vector3 p1, Vector3 p2, double bottomOffset, double topOffset, BasePropertiesCollList properties)
            : base(doc, story, p1, p2, bottomOffset, topOffset, properties)
        {
        }

    }
}
