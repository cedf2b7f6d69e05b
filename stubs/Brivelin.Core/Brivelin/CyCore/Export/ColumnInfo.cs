// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.Export
{
	/// <summary>A column of a parts list's table.</summary>
	public class ColumnInfo
	{
	}
}
