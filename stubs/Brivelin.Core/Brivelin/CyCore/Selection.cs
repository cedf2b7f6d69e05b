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

        public BaseObject BaseObject { get; private set; }

        public int PartIndex { get; private set; }
    }
}
