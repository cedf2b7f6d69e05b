// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.Guides
{
    /// <summary>A guide (construction line or shape) of a view.</summary>
    [Serializable]
    public class BGuide : BaseObject
    {
        public GuideType Type { get; set; }

        public GuideLineExtensionType ExtensionType { get; set; }
    }
}
