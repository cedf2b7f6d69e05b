using System.Drawing;

using NineRays.Obfuscator;

namespace Brivelin.PlugIns.QuantitySurvey.Export
{
    /// <summary>
    /// Print options for a report: whether openings are disregarded, the size of disregarded
    /// openings, and the fill colour, which is gray unless set.
    /// </summary>
    public class PrintSelection
    {
        /// <summary>
        /// Gets or sets the is opening disregarded.
        /// </summary>
        ///
        /// <value>
        /// The is opening disregarded.
        /// </value>
        public bool IsOpeningDisregarded { get; set; }

        /// <summary>
        /// Gets or sets the size of the disregarded opening.
        /// </summary>
        ///
        /// <value>
        /// The size of the disregarded opening.
        /// </value>
        public double DisregardedOpeningSize { get; set; }

        /// <summary>
        /// The fill color.
        /// </summary>
        public Color FillColor = Color.Gray;
    }
}
