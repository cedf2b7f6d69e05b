using System;

namespace FenviVan.MelvaTix
{
	/// <summary>What the library's element events (<see cref="AECEvents"/>) hand their listeners.</summary>
	public class AECEventArgs : EventArgs
	{
		public AECEventArgs()
		{
		}

		/// <summary>An event about <paramref name="element"/>.</summary>
		public AECEventArgs(object element)
		{
			Element = element;
		}

		/// <summary>An event about <paramref name="element"/> of the kind <paramref name="description"/>.</summary>
		public AECEventArgs(object element, eAECEventArgsDescription description)
		{
			Element = element;
			Description = description;
		}

		public object Element { get; private set; }

		public object Description { get; private set; }

		/// <summary>The kind of event, <see cref="Description"/> under the name 002's listener reads.</summary>
		public object description { get { return Description; } }

		/// <summary>What a listener hands back.</summary>
		public virtual object returnedData { get; set; }

		/// <summary>The data that goes with the event (for instance a CNC event).</summary>
		public virtual object data { get; set; }
	}
}
