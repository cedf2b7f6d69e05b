// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Collections
{
    /// <summary>The apartments of a building, in their order.</summary>
    public class ApartmentList : List<BApartment>
    {
    }
}
