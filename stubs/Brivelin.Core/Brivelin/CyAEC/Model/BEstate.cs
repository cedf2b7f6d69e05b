// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
    /// <summary>The estate (plot of land) of a project.</summary>
    [Serializable]
    public class BEstate : BaseObject
    {
        public BEstate()
        {
        }

        public BEstate(Document document) : base(document)
        {
        }

        protected BEstate(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
