// Stand-in for the program's missing core framework.
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Text
{
	public class BChildText : BaseObject
	{
		public virtual string GetTypeName(TypeNameCase nameCase)
		{
			return default(string);
		}

		public BChildText()
		{
		}

		public BChildText(Document doc, BaseObject parentObject, IView view, TextProperties properties, bool boolean, Type type, int int32)
		{
		}

		public BChildText(BChildText source)
		{
		}

		public BChildText(SerializationInfo a, StreamingContext b)
		{
		}

		public virtual Guid objectGuid { get; set; }
	}
}
