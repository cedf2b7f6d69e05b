// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brivelin.CyNcStruct
{
	/// <summary>
	/// A node of the NC structure: holds solids and child nodes.
	/// </summary>
	[Serializable]
	public class NcBaseNode : NcBaseObj
	{
		private List<NcBaseSolid> solids = new List<NcBaseSolid>();
		private List<NcBaseNode> clients = new List<NcBaseNode>();

		public NcBaseNode(NcBaseNode parent) : base(parent)
		{
		}

		protected NcBaseNode(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			solids = (List<NcBaseSolid>)info.GetValue("solids", typeof(List<NcBaseSolid>));
			clients = (List<NcBaseNode>)info.GetValue("clients", typeof(List<NcBaseNode>));
			Attributes = (NcAttributeList)info.GetValue("attributes", typeof(NcAttributeList));
		}

		public List<NcBaseSolid> Solids { get { return solids; } }

		public List<NcBaseNode> Clients { get { return clients; } }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("solids", solids);
			info.AddValue("clients", clients);
			info.AddValue("attributes", Attributes);
		}

		public override NcBaseObj Clone(object parentObj)
		{
			NcBaseNode clone = new NcBaseNode(parentObj as NcBaseNode);
			clone.Copy(this);
			foreach (NcBaseSolid solid in solids)
			{
				clone.solids.Add((NcBaseSolid)solid.Clone(clone));
			}
			foreach (NcBaseNode client in clients)
			{
				clone.clients.Add((NcBaseNode)client.Clone(clone));
			}
			return clone;
		}

		public virtual NcAttributeList Attributes { get; set; } = new NcAttributeList();
	}
}
