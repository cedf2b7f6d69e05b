// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.Wall
{
    /// <summary>A wall that another wall meets, and where.</summary>
    [Serializable]
    public class IntersectionWall
    {
        public IntersectionWall(BaseWall wall, IntersectionLocation location)
        {
            Wall = wall;
            Location = location;
        }

        public BaseWall Wall { get; }

        public IntersectionLocation Location { get; }

        /// <summary>The id of the wall met.</summary>
        public Guid WallGuid
        {
            get { return Wall == null ? Guid.Empty : Wall.ObjectGuid; }
        }
    }
}
