// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Model
{
    /// <summary>The values of a story: name, level of its floor and height.</summary>
    [Serializable]
    public class StoryProperties
    {
        public string ObjectName { get; set; }
        public double Level { get; set; }
        public double Height { get; set; } = 2.5;

        public void CopyValuesFrom(StoryProperties source)
        {
            ObjectName = source.ObjectName;
            Level = source.Level;
            Height = source.Height;
        }
    }
}
