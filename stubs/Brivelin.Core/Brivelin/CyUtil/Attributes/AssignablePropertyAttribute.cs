// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyUtil.Attributes
{
	/// <summary>
	/// Marks a property whose value can be transferred to other objects; the display name is the
	/// resource <see cref="ResourceKey"/> read through <see cref="ResourceType"/>.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class AssignablePropertyAttribute : Attribute
	{
		public AssignablePropertyAttribute(Type resourceType, string resourceKey, AssignablePropertyType propertyType)
		{
			ResourceType = resourceType;
			ResourceKey = resourceKey;
			PropertyType = propertyType;
		}

		public AssignablePropertyAttribute(Type resourceType, string resourceKey)
			: this(resourceType, resourceKey, AssignablePropertyType.None)
		{
		}

		public Type ResourceType { get; private set; }

		public string ResourceKey { get; private set; }

		public AssignablePropertyType PropertyType { get; private set; }
	}
}
