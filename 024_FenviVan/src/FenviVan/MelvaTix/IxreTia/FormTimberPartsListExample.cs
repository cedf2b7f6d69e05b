using Brivelin.CyNcStruct;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	public class FormTimberPartsListExample : System.Windows.Forms.Form
	{
		public FormTimberPartsListExample()
		{
		}

		public FormTimberPartsListExample(NcTree tree)
		{
		}
	}
}
