// Stand-in for the program's missing core framework.

namespace Brivelin.CyCore.V2D
{
	/// <summary>
	/// A list of 2D drawing objects: the parts create it and cast it to the base object's list type, which it is.
	/// </summary>
	[System.Serializable]
	public class V2DObjectList : V2DObjectCollList
	{
		public V2DObjectList() { }

		public V2DObjectList(int capacity) { Capacity = capacity; }
	}
}
