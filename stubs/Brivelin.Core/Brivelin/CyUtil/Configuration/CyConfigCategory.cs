// Stand-in for the program's missing core framework.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Brivelin.CyUtil.Configuration
{
	/// <summary>
	/// A named group of options and sub-categories in a configuration file.
	/// </summary>
	[Serializable]
	public class CyConfigCategory
	{
		private string name;
		private readonly CyConfigOptionCollection options = new CyConfigOptionCollection();
		private readonly CyConfigCategoryCollection categories;
		private CyConfigCategory parent;
		private CyConfigBase root;

		public CyConfigCategory(string name)
		{
			this.name = name;
			categories = new CyConfigCategoryCollection(this, null);
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>The category's name as an item of its parent (its Name).</summary>
		public string ItemName
		{
			get { return name; }
		}


		public CyConfigOptionCollection Options { get { return options; } }

		public CyConfigCategoryCollection Categories { get { return categories; } }

		public CyConfigCategory Parent { get { return parent; } }

		/// <summary>The configuration (file) this category belongs to; null while it belongs to none.</summary>
		public CyConfig Configuration
		{
			get
			{
				CyConfigCategory top = this;
				while (top.parent != null)
				{
					top = top.parent;
				}
				return top.root == null ? null : top.root.Owner;
			}
		}

		internal void SetOwner(CyConfigCategory parent, CyConfigBase root)
		{
			this.parent = parent;
			this.root = root;
		}

		/// <summary>The option's value as <typeparamref name="T"/>; <paramref name="defaultValue"/> when missing or not convertible.</summary>
		public T GetValue<T>(string itemName, T defaultValue)
		{
			CyConfigOption option = options[itemName];
			if (option == null || option.Value == null)
			{
				return defaultValue;
			}
			object value = option.Value;
			if (value is T)
			{
				return (T)value;
			}
			try
			{
				Type type = typeof(T);
				if (type.IsEnum)
				{
					return value is string ? (T)Enum.Parse(type, (string)value) : (T)Enum.ToObject(type, value);
				}
				if (value is string)
				{
					return (T)TypeDescriptor.GetConverter(type).ConvertFromInvariantString((string)value);
				}
				if (value is Array && type.IsArray)
				{
					Array source = (Array)value;
					Array target = Array.CreateInstance(type.GetElementType(), source.Length);
					for (int i = 0; i < source.Length; i++)
					{
						target.SetValue(Convert.ChangeType(source.GetValue(i), type.GetElementType(), CultureInfo.InvariantCulture), i);
					}
					return (T)(object)target;
				}
				return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		/// <summary>Sets the option's value, creating the option when missing.</summary>
		public void SetValue(string itemName, object value)
		{
			options[itemName, true].Value = value;
		}

		/// <summary>The sub-category of that name, or null.</summary>
		public CyConfigCategory FindCategory(string name)
		{
			return categories.FindCategory(name);
		}

		public override string ToString()
		{
			return name;
		}
	}
}
