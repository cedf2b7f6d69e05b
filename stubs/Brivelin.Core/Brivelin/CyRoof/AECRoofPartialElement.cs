// Stand-in for the program's missing core framework.
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Collections.Generic;

namespace Brivelin.CyRoof
{
	[Serializable]
	public class AECRoofPartialElement : AECRoofElement
	{
		public AECRoofPartialElement()
		{
		}

		public AECRoofPartialElement(Document doc)
			: base(doc)
		{
		}

		public AECRoofPartialElement(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public AECRoofPartialElement(AECRoofPartialElement src)
			: base(src)
		{
		}
	}
}
