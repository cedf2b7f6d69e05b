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
    /// Typed collection contract for QuantitiesVisibility items: a count, synchronization members,
    /// copying into an array starting at a given index, and a typed enumerator.
    /// </summary>
    public interface IQuantitiesVisibilityCollection
	{
		int Count
		{
			get;
		}

		bool IsSynchronized
		{
			get;
		}

		object SyncRoot
		{
			get;
		}

		void CopyTo(QuantitiesVisibility[] array, int arrayIndex);

		IQuantitiesVisibilityEnumerator GetEnumerator();
	}
}
