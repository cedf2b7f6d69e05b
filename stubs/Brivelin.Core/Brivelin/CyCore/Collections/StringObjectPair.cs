// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Collections
{
	/// <summary>
	/// A key and its value in a <see cref="StringObjectDictionary"/>.
	/// </summary>
	public class StringObjectPair
	{
		public StringObjectPair(string key, object value)
		{
			this.Key = key;
			this.Value = value;
		}

		public string Key { get; private set; }

		public object Value { get; set; }
	}
}
