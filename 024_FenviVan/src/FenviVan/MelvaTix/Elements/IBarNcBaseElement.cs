using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements
{
	public interface IBarNcBaseElement
	{
		dynamic Bough { get; set; }
	}
}
