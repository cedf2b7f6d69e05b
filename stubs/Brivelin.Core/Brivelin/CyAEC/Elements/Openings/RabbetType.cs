// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The rabbet of an opening. No rabbet goes by two names.</summary>
    public enum RabbetType
    {
        None,
        Inside,
        Outside,
        NONE = None,
        eNONE = None, eINSIDE = Inside, eOUTSIDE = Outside
    }
}
