// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil
{
	/// <summary>An object known by a unique key.</summary>
	public interface IUniqueObject<T>
	{
		T Identifier { get; }
	}
}
