// Stand-in for the program's missing core framework.
using System;
using System.Collections;
using System.Runtime.Serialization;
using Brivelin.CyCore.Settings;

namespace Brivelin.CyCore
{
    /// <summary>The foil of a 3D view with the view's display, sun, ray tracer and walkthrough settings.</summary>
    [Serializable]
    public class BView3D : BView
    {
        public BView3D(IView view, Document doc, string name, WorkingPlane workingPlane, IList propsList) : base(doc, name)
        {
            foreach (object props in propsList)
            {
                if (props is ViewSettings) VisuProps = (ViewSettings)props;
                else if (props is SunAndMoonData) SunAndMoonProps = (SunAndMoonData)props;
                else if (props is RaytraceSettings) RaytraceProps = (RaytraceSettings)props;
                else if (props is WalkthroughSettings) WalkthroughProps = (WalkthroughSettings)props;
            }
        }

        protected BView3D(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [field: NonSerialized] public ViewSettings VisuProps { get; private set; }
        [field: NonSerialized] public SunAndMoonData SunAndMoonProps { get; private set; }
        [field: NonSerialized] public RaytraceSettings RaytraceProps { get; private set; }
        [field: NonSerialized] public WalkthroughSettings WalkthroughProps { get; private set; }
    }
}
