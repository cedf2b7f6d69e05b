// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>A selected object, with the part of it that was picked.</summary>
    public class Selection
    {
        public Selection(BaseObject baseObject, int partIndex)
        {
            BaseObject = baseObject;
            PartIndex = partIndex;
        }

        /// <summary>A selection made at a distance from the pick point.</summary>
        public Selection(BaseObject baseObject, double distance)
        {
            BaseObject = baseObject;
            Distance = distance;
        }

        public BaseObject BaseObject { get; private set; }

        /// <summary>The selected object (the same as <see cref="BaseObject"/>).</summary>
        public BaseObject SelectedObject
        {
            get { return BaseObject; }
        }

        public double Distance { get; private set; }

        public int PartIndex { get; private set; }
    }
}
