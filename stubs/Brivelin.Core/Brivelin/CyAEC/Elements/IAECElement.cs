// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	public interface IAECElement : IBaseObject
	{

        /// <summary>A copy of the element.</summary>
        object Clone();
    }
}
