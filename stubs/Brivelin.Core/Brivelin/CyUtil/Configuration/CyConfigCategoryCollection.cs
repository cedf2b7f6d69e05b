// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyUtil.Configuration
{
	/// <summary>
	/// The sub-categories of a category (or the top-level categories of a configuration), found by
	/// index or name. Adding a category makes it a child of the owner.
	/// </summary>
	[Serializable]
	public class CyConfigCategoryCollection : List<CyConfigCategory>
	{
		private readonly CyConfigCategory ownerCategory;
		private readonly CyConfigBase ownerBase;

		internal CyConfigCategoryCollection(CyConfigCategory ownerCategory, CyConfigBase ownerBase)
		{
			this.ownerCategory = ownerCategory;
			this.ownerBase = ownerBase;
		}

		public new void Add(CyConfigCategory category)
		{
			category.SetOwner(ownerCategory, ownerBase);
			base.Add(category);
		}

		/// <summary>The category of that name, or null.</summary>
		public CyConfigCategory this[string name]
		{
			get { return this[name, false]; }
		}

		/// <summary>
		/// The category of that name; created and added when missing and <paramref name="create"/> is
		/// set. A name with '/' or '\' is a path of nested categories.
		/// </summary>
		public CyConfigCategory this[string name, bool create]
		{
			get
			{
				if (name == null)
				{
					return null;
				}
				string[] parts = name.Split(new[] { '/', '\\' }, 2, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 0)
				{
					return null;
				}
				CyConfigCategory category = FindCategory(parts[0]);
				if (category == null && create)
				{
					category = new CyConfigCategory(parts[0]);
					Add(category);
				}
				if (category != null && parts.Length > 1)
				{
					return category.Categories[parts[1], create];
				}
				return category;
			}
		}

		public CyConfigCategory FindCategory(string name)
		{
			return Find(c => c.Name == name);
		}

		public CyConfigCategory FindCategoryByName(string name)
		{
			return FindCategory(name);
		}
	}
}
