// Stand-in for the program's missing core framework.
using System.Linq;
using Brivelin.CyMath;

namespace Brivelin.CyNcStruct.PartsList
{
	/// <summary>
	/// The timber parts list of an NC tree: its beam pieces (the boughs with a length LX, their section WY by HZ)
	/// grouped by name, material (attribute "Material"), section and length. The pieces' cuts are the CAD engine's
	/// (NC solids): here a piece is its box.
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
			TimberPartCollection parts = new TimberPartCollection();
			foreach (NcNode node in tree.Root.Clients.OfType<NcNode>())
			{
				Vector3 size = new Vector3(node.GetParaDouble("LX"), node.GetParaDouble("WY"), node.GetParaDouble("HZ"));
				if (size.x <= 0.0)
					continue;
				NcAttribute material = node.Attributes.Find("Material");
				string matId = material != null ? material.mVal : string.Empty;
				TimberPart part = parts.Find(p => p.NodeRef.Name == node.Name && p.MatID == matId && p.Size.NearEqual(size, 1e-6));
				if (part == null)
				{
					part = new TimberPart { NodeRef = node, Size = size, MatID = matId, SurfaceValue = 2 * (size.x * size.y + size.x * size.z + size.y * size.z) };
					parts.Add(part);
				}
				part.Cnt++;
			}
			return parts;
		}
	}
}
