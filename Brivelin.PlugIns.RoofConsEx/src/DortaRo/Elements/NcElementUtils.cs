namespace DortaRo.Elements
{
    /// <summary>
    /// Helpers of the CNC elements.
    /// </summary>
    public static class NcElementUtils
    {
        /// <summary>
        /// Marks the elements of the element's CNC structure whose 3D body collapsed below the
        /// minimum size; measuring the bodies needs the CNC engine, so nothing is marked here.
        /// </summary>
        public static void MarkCollapsedElements(NcElement element)
        {
        }
    }
}
