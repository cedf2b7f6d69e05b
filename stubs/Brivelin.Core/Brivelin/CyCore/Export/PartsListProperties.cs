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
		/// <summary>The object's parts list.</summary>
		protected BasePartsList partsList = new BasePartsList();

		public PartsListProperties(Type type, int subId) : base(type, subId)
		{
		}

		public PartsListProperties(PartsListProperties source) : base(source)
		{
			partsList = (BasePartsList)source.partsList.Clone();
		}

		protected PartsListProperties(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			partsList = (BasePartsList)info.GetValue("partsList", typeof(BasePartsList));
		}

		public BasePartsList PartsList
		{
			get { return partsList; }
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("partsList", partsList);
		}

		/// <summary>Adds the list's pages to the properties dialog (the core's list has none of its own).</summary>
		public virtual bool AddDialogPages(CyDialogPageArgs args)
		{
			return false;
		}
	}
}
