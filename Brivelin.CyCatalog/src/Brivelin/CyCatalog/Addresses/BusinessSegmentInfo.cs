using System.Collections.Generic;

namespace Brivelin.CyCatalog.Addresses
{
	/// <summary>
	/// An occupation group: its ID, its occupations (the first one names the group), categories,
	/// main categories and further education.
	/// </summary>
	public class BusinessSegmentInfo
	{
		private string id;
		private List<string> names;
		private List<string> categories;
		private List<string> mainCategories;
		private List<string> furtherEducation;

		public BusinessSegmentInfo()
			: this(new List<string>(), string.Empty)
		{
		}

		public BusinessSegmentInfo(string name, string id)
			: this(new List<string>(new string[] { name }), id)
		{
		}

		public BusinessSegmentInfo(List<string> names, string id)
		{
			this.names = names;
			this.id = id;
			categories = new List<string>();
			mainCategories = new List<string>();
			furtherEducation = new List<string>();
		}

		public string ID
		{
			get { return id; }
			set { id = value; }
		}

		/// <summary>
		/// The group's name: its first occupation, or an empty string.
		/// </summary>
		public string Name
		{
			get { return names.Count > 0 ? names[0] : string.Empty; }
		}

		public List<string> Names
		{
			get { return names; }
			set { names = value; }
		}

		public List<string> Categories
		{
			get { return categories; }
			set { categories = value; }
		}

		public List<string> MainCategories
		{
			get { return mainCategories; }
			set { mainCategories = value; }
		}

		public List<string> FurtherEducation
		{
			get { return furtherEducation; }
			set { furtherEducation = value; }
		}
	}
}
