// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Model
{
	/// <summary>An address that a project keeps among its document data (owner, site, planner).</summary>
	[Serializable]
	public abstract class ProjectAdressData : BaseProperties
	{
		public string Name { get; set; }
		public string Street { get; set; }
		public string ZipCode { get; set; }
		public string City { get; set; }
		public string Phone { get; set; }
		public string EMail { get; set; }

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			ProjectAdressData target = destination as ProjectAdressData;
			if (target != null && target != this)
			{
				target.Name = Name;
				target.Street = Street;
				target.ZipCode = ZipCode;
				target.City = City;
				target.Phone = Phone;
				target.EMail = EMail;
			}
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
