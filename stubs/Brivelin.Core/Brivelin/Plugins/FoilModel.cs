// Stand-in for the program's missing core framework: the command framework (Brivelin.Plugins).
namespace Brivelin.Plugins
{
    /// <summary>The model of the foil a command works on.</summary>
    public class FoilModel
    {
    }
}
