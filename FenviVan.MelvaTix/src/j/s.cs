using System;
using System.Collections.Generic;

namespace j
{
	public class s
	{
	}
}
