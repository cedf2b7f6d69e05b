// Stand-in for the program's missing core framework.
using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore.Collections
{
    /// <summary>A base object and the 2D objects a view made of it.</summary>
    public class BaseObjectV2DObjectListPair
    {
        public BaseObjectV2DObjectListPair(BaseObject key, V2DObjectCollList value)
        {
            Key = key;
            Value = value;
        }

        public BaseObject Key { get; private set; }

        public V2DObjectCollList Value { get; private set; }
    }
}
