// Stand-in for the program's missing core framework.
namespace Brivelin.AssignProperties
{
    /// <summary>Takes the properties of one object over to others picked after it (matching properties need the CAD engine's element types).</summary>
    public static class AssignProperties
    {
        public static Brivelin.CyCore.IBaseObject Source { get; private set; }

        public static void AssignObjectProperties(Brivelin.CyCore.IBaseObject source)
        {
            Source = source;
        }
    }
}
