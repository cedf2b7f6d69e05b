// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Guides
{
    /// <summary>What a line guide is drawn for.</summary>
    public enum GuideLineType
    {
        /// <summary>A line of the construction framework.</summary>
        eFRAMEWORK
    }
}
