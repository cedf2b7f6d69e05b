// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Guides
{
    /// <summary>A guide (construction line or shape) of a view.</summary>
    [Serializable]
    public class BGuide : BaseObject
    {
        public BGuide()
        {
        }

        /// <summary>A guide of the type through two points with its properties.</summary>
        public BGuide(Document document, bool cursoring, GuideType type, GuideLineExtensionType extensionType, GuideLineType lineType, GuideProperties properties, Vector3 p1, Vector3 p2)
            : base(document)
        {
            Type = type;
            ExtensionType = extensionType;
            LineType = lineType;
            if (properties != null)
                objectProps.Add(properties);
            P1 = new Vector3(p1);
            P2 = new Vector3(p2);
        }

        protected BGuide(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Type = (GuideType)info.GetInt32("Type");
            ExtensionType = (GuideLineExtensionType)info.GetInt32("ExtensionType");
            LineType = (GuideLineType)info.GetInt32("LineType");
            P1 = (Vector3)info.GetValue("P1", typeof(Vector3));
            P2 = (Vector3)info.GetValue("P2", typeof(Vector3));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Type", (int)Type);
            info.AddValue("ExtensionType", (int)ExtensionType);
            info.AddValue("LineType", (int)LineType);
            info.AddValue("P1", P1);
            info.AddValue("P2", P2);
        }

        public GuideType Type { get; set; }

        public GuideLineExtensionType ExtensionType { get; set; }

        public GuideLineType LineType { get; set; }

        public Vector3 P1 { get; set; }

        public Vector3 P2 { get; set; }
    }
}
