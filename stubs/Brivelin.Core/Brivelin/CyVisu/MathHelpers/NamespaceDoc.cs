// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.MathHelpers
{
    /// <summary>
    /// Marks a namespace of the core that files import without naming one of its types.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
