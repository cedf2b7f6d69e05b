using System.Collections.Generic;

namespace Brivelin.PlugIns.QuantitySurvey.BaseInformation
{
    /// <summary>
    /// One row of quantity values as text: the element's type name first, then its values in the
    /// order its quantity node writes them, then the rows of its layers.
    /// </summary>
    public class AnyBaseInformation
    {
        public List<string> FeatureList { get; } = new List<string>();
    }
}
