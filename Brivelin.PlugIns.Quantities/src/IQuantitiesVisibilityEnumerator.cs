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
    /// Typed cursor over QuantitiesVisibility items, following the Current/MoveNext/Reset pattern
    /// without deriving from IEnumerator.
    /// </summary>
    public interface IQuantitiesVisibilityEnumerator
	{
		QuantitiesVisibility Current
		{
			get;
		}

		bool MoveNext();

		void Reset();
	}
}
