// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The frame of a door; the importer's frame page picks a value by its index.</summary>
    public enum DoorFrameType
    {
        NoFrame,
        EnclosingFrame,
        Rebetted
    }
}
