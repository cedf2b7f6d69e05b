// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.Serialization
{
    /// <summary>What a loader hands to the objects it reads (as the streaming context's Context): itself and the file's version.</summary>
    public class SerializationContext
    {
        public object CurrentLoader { get; set; }

        public int FileVersionHigh { get; set; }

        public int FileVersionLow { get; set; }
    }
}
