// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.Configuration
{
	/// <summary>
	/// How an option's value is stored in the XML file. Auto takes the type from the value.
	/// </summary>
	public enum CyConfigValueType
	{
		Auto,
		String,
		Integer,
		Long,
		Single,
		Double,
		Boolean,
		Guid,
		DateTime,
		Enum,
		ArrayInteger,
		ArraySingle,
		ArrayDouble,
		ArrayString,
		Object
	}
}
