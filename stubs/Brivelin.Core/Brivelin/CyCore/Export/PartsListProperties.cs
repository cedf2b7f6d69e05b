// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Export
{
	/// <summary>The properties of an object's parts list.</summary>
	[Serializable]
	public class PartsListProperties : BaseProperties, ICyDialogPageProvider
	{
		public PartsListProperties(Type type, int subId) : base(type, subId)
		{
		}

		public PartsListProperties(PartsListProperties source) : base(source)
		{
		}

		protected PartsListProperties(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>Adds the list's pages to the properties dialog (the core's list has none of its own).</summary>
		public virtual bool AddDialogPages(CyDialogPageArgs args)
		{
			return false;
		}
	}
}
