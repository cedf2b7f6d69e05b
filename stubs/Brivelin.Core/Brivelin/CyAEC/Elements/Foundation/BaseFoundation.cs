// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Foundation
{
    /// <summary>A foundation (flat foundation or base plate).</summary>
    public class BaseFoundation : AECElement
    {
    }
}
