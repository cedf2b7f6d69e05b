// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyCore
{
    /// <summary>The foil that belongs to a view (what the view shows of the model and its own drawing).</summary>
    [Serializable]
    public class BView : BFoil
    {
        public BView()
        {
        }

        public BView(Document document, string name) : base(document, name)
        {
        }

        protected BView(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

		public virtual dynamic Properties { get; set; }
	}
}
