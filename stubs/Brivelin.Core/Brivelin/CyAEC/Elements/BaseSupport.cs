// Stand-in for the program's missing core framework.
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A support (column) of a story.</summary>
    public class BaseSupport : AECElement
    {
        /// <summary>Which area of a support is measured.</summary>
        public enum SupportAreaType
        {
            Outside,
            Side
        }
    }
}
