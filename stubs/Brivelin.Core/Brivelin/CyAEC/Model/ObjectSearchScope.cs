// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Model
{
    /// <summary>Where BEnvironment.GetObjects looks.</summary>
    public enum ObjectSearchScope
    {
        /// <summary>The whole document: its model and all its foils.</summary>
        Everthing,
        /// <summary>Below the object handed in only.</summary>
        Object,
        /// <summary>In the foils of one story (the one handed in, or the current story of the building handed in).</summary>
        ActiveStory,
        FloorAndTopFloor,
        /// <summary>The same as <see cref="ActiveStory"/>.</summary>
        CurrentStory = ActiveStory,
        eAll = Everthing,
        All = Everthing

    }
}
