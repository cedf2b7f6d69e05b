// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A bearer (under beam or upstand beam): a wall-like beam.</summary>
    [Serializable]
    public class BaseBearer : BaseWall
    {
        protected BaseBearer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public BaseBearer()
        {
        }

        /// <summary>A bearer in the story from p1 to p2 between its bottom and top level, with the properties of the list.</summary>
        public BaseBearer(Document doc, BStory story, Vector3 p1, Vector3 p2, double bottomLevel, double topLevel, List<BaseProperties> props)
            : base(doc, story, p1, p2, 0.0, 0.0, props)
        {
            BottomLevel = bottomLevel;
            TopLevel = topLevel;
            Height = topLevel - bottomLevel;
        }

        public double BottomLevel { get; set; }

        public double TopLevel { get; set; }

        /// <summary>A bearer of a new height: an under beam keeps its top (it hangs from the story's top), an upstand beam its bottom.</summary>
        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            base.OnAppliedData(eventArgs);
            if (Props != null && Props.WallType == WallType.BearerUnderBeam)
                BottomLevel = TopLevel - Height;
            else
                TopLevel = BottomLevel + Height;
        }
    }
}
