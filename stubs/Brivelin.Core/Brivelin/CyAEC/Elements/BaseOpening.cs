// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	public class BaseOpening : AECElement
	{
		public static dynamic OpeningContourType { get; set; }

		public BaseOpening()
		{
		}

		public BaseOpening(Brivelin.CyCore.Document doc) : base(doc)
		{
		}

		public BaseOpening(BaseOpening source) : base(source)
		{
		}

		/// <summary>The element the opening is inserted into (null: none yet).</summary>
		public AECElement InsertionParent { get; private set; }

		public void SetInsertionParent(AECElement parent)
		{
			InsertionParent = parent;
		}
	}
}
