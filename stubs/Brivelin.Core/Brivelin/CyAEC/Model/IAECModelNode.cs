// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Model
{
    /// <summary>A node of the building model's tree: a building or a story.</summary>
    public interface IAECModelNode
    {
        string Name { get; }
    }
}
