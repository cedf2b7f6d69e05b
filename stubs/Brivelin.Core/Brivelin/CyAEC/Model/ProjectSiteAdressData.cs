// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Model
{
	/// <summary>The project's site address.</summary>
	[Serializable]
	public class ProjectSiteAdressData : ProjectAdressData
	{
	}
}
