// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The measure text of an opening shown in the plan.</summary>
    [Serializable]
    public class BOpeningMeasureText : AECElement
    {
        public BOpeningMeasureText()
        {
        }

        protected BOpeningMeasureText(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

    }
}
