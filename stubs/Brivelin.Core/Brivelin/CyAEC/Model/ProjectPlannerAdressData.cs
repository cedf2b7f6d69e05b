// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Model
{
	/// <summary>The project's planner address.</summary>
	[Serializable]
	public class ProjectPlannerAdressData : ProjectAdressData
	{
	}
}
