// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.Graphics3D;

namespace Brivelin.CyCore
{
    /// <summary>The foil of a 3D view, with how it draws and lights the model.</summary>
    [Serializable]
    public class BView3D : BView
    {
        public BView3D(Document document, string name) : base(document, name)
        {
        }

        protected BView3D(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public VisuProperties VisuProps { get; } = new VisuProperties();

        public SunAndMoonProperties SunAndMoonProps { get; } = new SunAndMoonProperties();
    }
}
