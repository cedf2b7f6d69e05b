// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements
{
    /// <summary>A foundation of a story.</summary>
    public class BaseFoundation : AECElement
    {
    }
}
