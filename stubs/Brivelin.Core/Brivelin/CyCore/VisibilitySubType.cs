// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>Which sub types of an object type a view hides: Flags[i] set hides sub type i.</summary>
    [Serializable]
    public class VisibilitySubType
    {
        public Type BaseObjectType { get; private set; }

        public bool[] Flags { get; private set; }

        public VisibilitySubType(Type baseObjectType, int subTypeCount)
        {
            BaseObjectType = baseObjectType;
            Flags = new bool[subTypeCount];
        }

        /// <summary>A copy with its own flags.</summary>
        public VisibilitySubType(VisibilitySubType source)
        {
            BaseObjectType = source.BaseObjectType;
            Flags = (bool[])source.Flags.Clone();
        }
    }
}
