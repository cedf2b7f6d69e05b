// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.Configuration
{
	/// <summary>
	/// The kinds of configuration categories; part of a category's name.
	/// </summary>
	public enum CyConfigCategoryType
	{
		Custom,
		Plugin,
		Tool,
		Options,
		Document,
		Component,
		Export,
		FileParameters,
		NewObject,
		PartsList,
		Properties,
		Property,
		AECProperty,
		Solar,
		UserObjects
	}
}
