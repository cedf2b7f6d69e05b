// Stand-in for the program's missing core framework.
namespace Brivelin.CyVisu.Public
{
	/// <summary>An indexed list of textures.</summary>
	public interface ITextureList
	{
		int Count { get; }

		ITexture this[int index] { get; }

		void Add(ITexture texture);

		bool Contains(ITexture texture);
	}
}
