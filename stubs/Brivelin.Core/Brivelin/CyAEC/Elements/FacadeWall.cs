// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A facade wall (a curtain wall with a grid of posts and transoms).</summary>
    [Serializable]
    public class FacadeWall : BaseWall
    {
        protected FacadeWall(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public FacadeWall()
        {
        }

        public FacadeWall(Document doc, BStory story, Vector3 p1, Vector3 p2, double bottomOffset, double topOffset, BasePropertiesCollList properties)
            : base(doc, story, p1, p2, bottomOffset, topOffset, properties)
        {
        }

    }
}
