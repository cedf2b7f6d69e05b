// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Layer
{
	public class BaseLayoutProperties : AECProperties
	{
		public BaseLayoutProperties()
		{
		}

		/// <summary>The properties of the walls (of the given sub type) that an object of the given type holds.</summary>
		public BaseLayoutProperties(Type objectType, int objectSubType, bool standAlone) : base(objectType, objectSubType)
		{
		}

		/// <summary>A copy of the source; without a source (a dormer not built yet) the defaults.</summary>
		public BaseLayoutProperties(BaseLayoutProperties source) : base(source ?? new BaseLayoutProperties())
		{
		}
		public virtual dynamic BaseObjectSubType { get; set; }
	}
}
