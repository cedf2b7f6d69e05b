// Stand-in for the program's missing core framework.
using System.ComponentModel;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Graphics3D
{
	/// <summary>The dialog data of a material: its values, edited in place.</summary>
	public class MaterialHandler : CyDialogData
	{
		private readonly IMaterial material;

		public MaterialHandler(IMaterial material)
		{
			this.material = material;
		}

		[Browsable(false)]
		public IMaterial Material
		{
			get { return material; }
		}

		public string Name
		{
			get { return material.Name; }
			set { material.Name = value; }
		}

		public double Transparency
		{
			get { return material.Transparency; }
			set { material.Transparency = value; }
		}

		public bool TwoSided
		{
			get { return material.TwoSided; }
			set { material.TwoSided = value; }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			MaterialHandler other = destination as MaterialHandler;
			if (other == null)
				return;
			other.Name = Name;
			other.Transparency = Transparency;
			other.TwoSided = TwoSided;
		}

		public override object Clone()
		{
			return new MaterialHandler(material);
		}
	}
}
