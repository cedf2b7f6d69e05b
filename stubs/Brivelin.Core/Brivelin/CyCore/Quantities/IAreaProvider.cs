// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Quantities
{
    /// <summary>An object that measures its areas; the parameters choose which area.</summary>
    public interface IAreaProvider
    {
        AreaResult GetAreaResult(object[] parameters);
    }
}
