using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix
{
	/// <summary>
	/// The library's element events: each Fire method raises its event with the sender (an
	/// element, or a string that names the message) for the plug-ins that listen; a listener
	/// answers through the arguments' returnedData.
	/// </summary>
	public static class AECEvents
	{
		public delegate void OnInsertObjectEventHandler(object sender, AECEventArgs e);

		public delegate void OnSelectChangeObjectEventHandler(object sender, AECEventArgs e);

		public delegate void OnPlaceCncEventHandler(object sender, AECEventArgs e);

		public delegate void OnCreateBoxElementEventHandler(object sender, AECEventArgs e);

		public delegate void OnLineStyleChangeObjectEventHandler(object sender, AECEventArgs e);

		public static event OnInsertObjectEventHandler OnInsertObject;

		public static event OnSelectChangeObjectEventHandler OnSelectChangeObject;

		public static event OnPlaceCncEventHandler OnPlaceCnc;

		public static event OnCreateBoxElementEventHandler OnCreateBoxElement;

		public static event OnLineStyleChangeObjectEventHandler OnLineStyleChangeObject;

		/// <summary>Whether a plug-in listens for the CNC joints placed in a roof structure (a carpentry plug-in).</summary>
		internal static bool HasPlaceCncListener
		{
			get { return OnPlaceCnc != null; }
		}

		public static void FireOnSelectChangeBaseObject(BaseRoofSurface baseRoofSurface, AECEventArgs aECEventArgs)
		{
			OnSelectChangeObject?.Invoke(baseRoofSurface, aECEventArgs);
		}

		public static void FireOnInsertBaseObject(Brivelin.CyCore.BaseObject baseObject, AECEventArgs aECEventArgs)
		{
			OnInsertObject?.Invoke(baseObject, aECEventArgs);
		}

		public static void FireOnPlaceCnc(RoofStaticalStructure roofStaticalStructure, AECEventArgs eventArgs)
		{
			OnPlaceCnc?.Invoke(roofStaticalStructure, eventArgs);
		}

		public static void FireOnInsertBaseObject(BaseRoofShapeEx baseRoofShapeEx, AECEventArgs aECEventArgs)
		{
			OnInsertObject?.Invoke(baseRoofShapeEx, aECEventArgs);
		}

		public static void FireOnInsertBaseObject(string value, AECEventArgs aECEventArgs)
		{
			OnInsertObject?.Invoke(value, aECEventArgs);
		}

		public static void FireOnInsertBaseObject(BaseRoofShape baseRoofShape, AECEventArgs aECEventArgs)
		{
			OnInsertObject?.Invoke(baseRoofShape, aECEventArgs);
		}

		public static void FireOnCreateBoxElement(object element, AECEventArgs aECEventArgs)
		{
			OnCreateBoxElement?.Invoke(element, aECEventArgs);
		}

		public static void FireOnLineStyleChangeBaseObject(object element, AECEventArgs aECEventArgs)
		{
			OnLineStyleChangeObject?.Invoke(element, aECEventArgs);
		}
	}
}
