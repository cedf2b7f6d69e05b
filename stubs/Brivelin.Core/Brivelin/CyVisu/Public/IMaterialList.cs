// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// An indexed list of materials.
	/// </summary>
	public interface IMaterialList : System.Collections.Generic.IEnumerable<IMaterial>
	{
		int Count { get; }

		IMaterial this[int index] { get; }

		void Add(IMaterial material);
	}
}
