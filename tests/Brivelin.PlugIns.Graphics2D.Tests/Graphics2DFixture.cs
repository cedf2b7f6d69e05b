using System;
using Brivelin.ZenlaFen.Tests;
using Xunit;

namespace Brivelin.PlugIns.Graphics2D.Tests
{
    /// <summary>
    /// The program behind the licence check (ProgramFixture). Closing the main window ends the
    /// message loop (Application.Exit); the quit message it leaves is taken here, so that the
    /// dialogs of the test assemblies run after this one still show.
    /// </summary>
    public sealed class Graphics2DFixture : IDisposable
    {
        public Graphics2DFixture()
        {
            Program = new ProgramFixture();
        }

        public ProgramFixture Program { get; }

        public void Dispose()
        {
            Program.Dispose();
            System.Windows.Forms.Application.DoEvents();
        }
    }

    [CollectionDefinition("Graphics2D")]
    public class Graphics2DCollection : ICollectionFixture<Graphics2DFixture>
    {
    }
}
