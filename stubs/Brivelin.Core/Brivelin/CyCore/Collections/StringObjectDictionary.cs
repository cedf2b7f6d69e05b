// Stand-in for the program's missing core framework.
using System.Collections;
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
	/// <summary>
	/// A dictionary of string keys that keeps the order in which the pairs were added.
	/// </summary>
	public class StringObjectDictionary : IEnumerable<StringObjectPair>
	{
		private readonly List<StringObjectPair> pairs = new List<StringObjectPair>();

		public int Count
		{
			get { return this.pairs.Count; }
		}

		public StringObjectPair this[int index]
		{
			get { return this.pairs[index]; }
		}

		public void Add(string key, object value)
		{
			if (this.ContainsKey(key))
				throw new System.ArgumentException("An item with the same key has already been added.", "key");
			this.pairs.Add(new StringObjectPair(key, value));
		}

		public bool ContainsKey(string key)
		{
			return this.IndexOfKey(key) > -1;
		}

		public bool ContainsValue(object value)
		{
			return this.IndexOfValue(value) > -1;
		}

		public int IndexOfKey(string key)
		{
			return this.pairs.FindIndex(pair => pair.Key == key);
		}

		public int IndexOfValue(object value)
		{
			return this.pairs.FindIndex(pair => object.Equals(pair.Value, value));
		}

		/// <summary>
		/// The value of the key, or null when the key is not in the dictionary.
		/// </summary>
		public object GetByKey(string key)
		{
			int index = this.IndexOfKey(key);
			return index > -1 ? this.pairs[index].Value : null;
		}

		public IEnumerator<StringObjectPair> GetEnumerator()
		{
			return this.pairs.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
