// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil
{
	/// <summary>
	/// An object that takes over single properties from another object of its kind.
	/// </summary>
	public interface IAutoAssignable
	{
		void TransferProperty(string propertyName, object sourceData);
	}
}
