using System;

namespace Brivelin.PlugIns.ConstructionalParts.OpeningConstruction
{
	/// <summary>
	/// Handles the change of a window construction.
	/// </summary>
	public delegate void ConstructionChangedEventHandler(object sender, ConstructionChangedEventArgs e);
}
