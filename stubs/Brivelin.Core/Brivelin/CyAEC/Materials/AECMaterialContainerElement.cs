// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>A material the user kept, under a key, an index and a sub-index.</summary>
	[Serializable]
	public class AECMaterialContainerElement
	{
		public AECMaterialContainerElement(string key, int index, int subIndex, AECMaterial material)
		{
			Key = key;
			Index = index;
			SubIndex = subIndex;
			Material = material;
		}

		public string Key { get; private set; }

		public int Index { get; private set; }

		public int SubIndex { get; private set; }

		public AECMaterial Material { get; private set; }
	}
}
