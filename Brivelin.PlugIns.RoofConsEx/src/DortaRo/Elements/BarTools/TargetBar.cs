namespace DortaRo.Elements.BarTools
{
    /// <summary>
    /// A target bar that the bar selection cursor draws with the bars it is handed.
    /// </summary>
    internal class TargetBar
    {
    }
}
