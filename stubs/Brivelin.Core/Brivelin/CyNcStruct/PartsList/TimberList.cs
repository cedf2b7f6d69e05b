// Stand-in for the program's missing core framework.
namespace Brivelin.CyNcStruct.PartsList
{
	/// <summary>
	/// The timber parts list of an NC tree: its beam pieces grouped by size and material. The
	/// pieces' sizes come from the CAD engine's NC solids, so the list is empty here.
	/// </summary>
	public class TimberList
	{
		private readonly NcTree tree;

		public TimberList(NcTree tree)
		{
			this.tree = tree;
		}

		public TimberPartCollection Create()
		{
			return new TimberPartCollection();
		}
	}
}
