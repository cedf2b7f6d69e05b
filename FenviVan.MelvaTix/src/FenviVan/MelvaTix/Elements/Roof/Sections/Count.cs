using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof.Sections
{
	public class Count
	{
	}
}
