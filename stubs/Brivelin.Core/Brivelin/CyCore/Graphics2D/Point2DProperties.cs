// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>Properties of 2D points.</summary>
    [Serializable]
    public class Point2DProperties : Base2DProperties
    {
        public Point2DProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }
    }
}
