// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Model
{
    /// <summary>The level of a story asked for.</summary>
    public enum StoryLevelType
    {
        Bottom,
        Top,
        TOP = Top,
        eStory
    }
}
