// vim: set noet ts=4 sw=4 ai fo=croql ru:
using System.Security.Permissions;

using Brivelin.CyCore;
using Brivelin.CyCore.IO.Xml;
using Brivelin.CyCore.Exceptions;

using Brivelin.CyUtil.Configuration;
using Brivelin.CyGUI.PropertyGrid.Editors;
using Brivelin.CyGUI.PropertyGrid.Editors.Drawing;
using Brivelin.CyGUI.PropertyGrid.Editors.GH;

namespace Brivelin.PlugIns.Quantities
{
    /// <summary>
    /// Extends the typed collection with indexed get and set, size and read-only flags, and the
    /// usual list edits. Add returns an int, and removal can be done by value or by index.
    /// </summary>
    public interface IQuantitiesVisibilityList : IQuantitiesVisibilityCollection
	{
		bool IsFixedSize
		{
			get;
		}

		bool IsReadOnly
		{
			get;
		}

		QuantitiesVisibility this[int index]
		{
			get;
			set;
		}

		int Add(QuantitiesVisibility value);

		void Clear();

		bool Contains(QuantitiesVisibility value);

		int IndexOf(QuantitiesVisibility value);

		void Insert(int index, QuantitiesVisibility value);

		void Remove(QuantitiesVisibility value);

		void RemoveAt(int index);
	}
}
