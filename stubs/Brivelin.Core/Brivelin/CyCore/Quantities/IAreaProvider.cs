// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Quantities
{
    /// <summary>An object that measures its areas; the parameters choose which area.</summary>
    public interface IAreaProvider
    {
        AreaResult GetAreaResult(params object[] parameters);

        /// <summary>The area of <see cref="GetAreaResult"/>.</summary>
        double GetArea(params object[] parameters);
    }
}
