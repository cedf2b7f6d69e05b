// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC
{
    /// <summary>The base of a document's building environment (<see cref="Model.BEnvironment"/>).</summary>
    [Serializable]
    public abstract class AECEnvironment : BaseObject
    {
        protected AECEnvironment(Document document) : base(document)
        {
        }

        protected AECEnvironment(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
