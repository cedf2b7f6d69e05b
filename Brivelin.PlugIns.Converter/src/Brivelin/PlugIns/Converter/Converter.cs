/*
 * Plug-in entry point for the converter: Initialize checks the host application and then adds one
 * toolbox tab, whose name and icon come from the plug-in resources.
 */
using System;
using System.Reflection;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyPlugIn;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.Converter
{
	/// <summary>
	/// The converter's plug-in: puts its tab (file browser, scene tree, image export) into the main
	/// window's toolbox.
	/// </summary>
	public class Converter : IPlugIn
	{
		private ShortcutConverterTab converterTab;

		public void Initialize(IPlugInHost plugInHost)
		{
			// The plug-in runs only in the host whose AppGuid equals this value; any other host
			// gets InvalidHostAppException before the tab is created.
			if (!Application.AppGuid.Equals(new Guid("{E74F4F84-EFA6-46A8-91CD-9DE3ED514807}")))
				throw new InvalidHostAppException();

			converterTab = new ShortcutConverterTab();
			plugInHost.AddToolboxItem(new ToolboxItemData(converterTab, ResourceHelper.GetString("strConverterName"), ResourceHelper.LoadBitmap("imgFolder16x16")));
		}

		public string Description
		{
			// Description and Name return the same resource string.
			get { return ResourceHelper.GetString("strConverterName"); }
		}

		public string Author
		{
			get { return string.Empty; }
		}

		public string Name
		{
			get { return ResourceHelper.GetString("strConverterName"); }
		}

		public string Version
		{
			// Reported as the version of the executing assembly.
			get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
		}

		public void Dispose()
		{
		}
	}
}
