// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>How an opening is drawn.</summary>
    public enum OpeningRepresentationType
    {
        eOpeningPlan,
        eOpeningPlanAndIso
    }
}
