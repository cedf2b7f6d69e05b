// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements.Support;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>The properties of a support: its type.</summary>
    [System.Serializable]
    public class SupportProperties
    {
        public SupportType SupportType { get; set; }
    }
}
