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

		public BaseLayoutProperties(Type objectType, int objectSubType)
			: base(objectType, objectSubType)
		{
		}

		/// <summary>The sub type the layout was made for (its properties' <see cref="Brivelin.CyCore.BaseProperties.ObjectSubType"/>).</summary>
		public virtual int BaseObjectSubType
		{
			get { return ObjectSubType; }
		}
	}
}
