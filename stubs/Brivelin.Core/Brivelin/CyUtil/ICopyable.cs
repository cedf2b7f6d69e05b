// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil
{
	/// <summary>
	/// An object that copies its values to another of its kind.
	/// </summary>
	public interface ICopyable<T>
	{
		void CopyValuesTo(T destination);
	}
}
