// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Collections
{
	/// <summary>A list of textures.</summary>
	[Serializable]
	public class TextureList : List<ITexture>, ITextureList
	{
		public TextureList(int capacity) : base(capacity)
		{
		}
	}
}
