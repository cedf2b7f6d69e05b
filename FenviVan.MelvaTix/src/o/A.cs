using System;
using System.Collections.Generic;

namespace o
{
	public class A
	{
	}
}
