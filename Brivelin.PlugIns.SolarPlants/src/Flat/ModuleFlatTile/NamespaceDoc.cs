namespace Brivelin.PlugIns.SolarPlants.Flat.ModuleFlatTile
{
    /// <summary>
    /// Marks a namespace of the plug-in that files import without naming one of its types.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
