// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements
{
    /// <summary>A strip foundation under walls.</summary>
    public class BaseStripFoundation : BaseFoundation
    {
    }
}
