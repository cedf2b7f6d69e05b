// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Quantities
{
    /// <summary>An object that measures its lengths; the parameters choose which length.</summary>
    public interface ILengthProvider
    {
        LengthResult GetLengthResult(params object[] parameters);

        /// <summary>The length of the polygons of <see cref="GetLengthResult"/>.</summary>
        double GetLength(params object[] parameters);
    }
}
