using System;
using Brivelin.CyAEC.Elements;

namespace FenviVan.MelvaTix.Elements.Common
{
	/// <summary>
	/// Properties of a component of the roof structure that remember which of their values the
	/// user set by hand (ManuelStatus, a set of ComponentManuelFlags).
	/// </summary>
	[Serializable]
	public class ComponentBaseProperties : AECProperties
	{
		public virtual int ManuelStatus { get; set; }

		public virtual void SetManuelFlag(ComponentManuelFlags flag)
		{
			ManuelStatus |= (int)flag;
		}

		public virtual bool IsManuel(ComponentManuelFlags flag)
		{
			return (ManuelStatus & (int)flag) != 0;
		}
	}
}
