// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A facade wall (a curtain wall with a grid of posts and transoms).</summary>
    public class FacadeWall : BaseWall
    {
    }
}
