// Stand-in for the program's missing core framework.
using System;
using System.Linq;
using System.Runtime.Serialization;
using Brivelin.CyUtil.Collections;

namespace Brivelin.CyCore.Export
{
	/// <summary>A parts list: its lines, the object it belongs to (ID) and its name, and its total.</summary>
	[Serializable]
	public class BasePartsList : ISerializable, ICloneable
	{
		private BaseList<PartsListItem> itemList = new BaseList<PartsListItem>();

		public BasePartsList()
		{
		}

		protected BasePartsList(BasePartsList source)
		{
			ID = source.ID;
			Name = source.Name;
			itemList = new BaseList<PartsListItem>(source.itemList.Select(item => (PartsListItem)item.Clone()));
		}

		protected BasePartsList(SerializationInfo info, StreamingContext context)
		{
			ID = info.GetString("ID");
			Name = info.GetString("Name");
			itemList = (BaseList<PartsListItem>)info.GetValue("ItemList", typeof(BaseList<PartsListItem>));
		}

		/// <summary>The id of the object the list belongs to.</summary>
		public string ID { get; set; }

		public string Name { get; set; }

		/// <summary>The lines of the list.</summary>
		public BaseList<PartsListItem> ItemList
		{
			get { return itemList; }
		}

		/// <summary>The total price of the lines.</summary>
		public decimal Sum
		{
			get { return itemList.Sum(item => (decimal)item.Price); }
		}

		/// <summary>Adds a line at its position (one based; at the end when it has none or one past the end).</summary>
		public void InsertPartsListData(PartsListItem item)
		{
			int index = item.Position - 1;
			if (index < 0 || index > itemList.Count)
				itemList.Add(item);
			else
				itemList.Insert(index, item);
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("ID", ID);
			info.AddValue("Name", Name);
			info.AddValue("ItemList", itemList);
		}

		/// <summary>Gives the destination this list's id, name and copies of its lines.</summary>
		public virtual void CopyValuesTo(BasePartsList destination)
		{
			destination.ID = ID;
			destination.Name = Name;
			destination.itemList = new BaseList<PartsListItem>(itemList.Select(item => (PartsListItem)item.Clone()));
		}

		public virtual object Clone()
		{
			return new BasePartsList(this);
		}
	}
}
