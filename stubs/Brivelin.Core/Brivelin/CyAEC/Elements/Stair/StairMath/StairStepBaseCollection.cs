// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Stair.StairMath
{
    public class StairStepBaseCollection : List<StairStepBase>
    {
    }
}
