using Brivelin.PlugIns.DxfExport.Tests;
using System;
using System.IO;
using System.Linq;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyUtil;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.WindowList.Tests
{
    public class WindowListTests
    {
        [Fact]
        public void PlugInLoadsAndRegistersTheWindowListMenuEntry()
        {
            // What Main does behind the licence check: the core, the plug-ins of the program's folder, the main window.
            GlobalConfig.UserDataPath = Path.Combine(Path.GetTempPath(), "WindowListTests" + Guid.NewGuid().ToString("N"));
            Application.Initialize();
            var host = new TestHost();
            Application.MDIParent = host;
            Application.CollectPlugIns();
            Application.InitializePlugIns();

            Assert.Contains(Application.PlugIns, p => p is WindowList);
            PlugInMenuEntry entry = host.MenuEntries.Single(e => e.PlugIn is WindowList);
            Assert.Equal("strMenuEntryName", entry.Name);
        }
    }
}
