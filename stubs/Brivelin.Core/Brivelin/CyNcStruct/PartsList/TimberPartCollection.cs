// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyNcStruct.PartsList
{
	/// <summary>The timber pieces of a parts list.</summary>
	public class TimberPartCollection : List<TimberPart>
	{
	}
}
