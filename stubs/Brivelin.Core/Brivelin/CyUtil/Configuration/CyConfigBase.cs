// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyUtil.Configuration
{
	/// <summary>
	/// The root of a configuration: its name and its top-level categories.
	/// </summary>
	[Serializable]
	public class CyConfigBase
	{
		private string name;
		private readonly CyConfigCategoryCollection categories;
		[NonSerialized]
		private CyConfig owner;

		public CyConfigBase(string name)
		{
			this.name = name;
			categories = new CyConfigCategoryCollection(null, this);
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public CyConfigCategoryCollection Categories { get { return categories; } }

		internal CyConfig Owner
		{
			get { return owner; }
			set { owner = value; }
		}
	}
}
