using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.ZenlaFen.Tests
{
    [Collection("Program")]
    public class ViewTests
    {
        private readonly ProgramFixture m_program;

        public ViewTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
        }

        [Fact]
        public void NewViewsZoomDrawingAidsLayoutAndSettingsDialogs()
        {
            Document document = m_program.NewDocument();
            m_program.Click("New3DView");
            Assert.IsType<View3D>(Application.ActiveView);
            m_program.Click("New2DView");
            Assert.Equal(3, document.Views.Count);

            var viewMap = (ViewMapGeo)Application.ActiveView.ViewMap;
            double scale = viewMap.PixelsPerUnit;
            m_program.Click("ZoomIn");
            Assert.Equal(scale * 1.25, viewMap.PixelsPerUnit, 6);
            m_program.Click("ZoomOut");
            Assert.Equal(scale, viewMap.PixelsPerUnit, 6);

            bool grid = Application.Settings.Grid.Enabled;
            m_program.Click("Grid");
            Assert.NotEqual(grid, Application.Settings.Grid.Enabled);
            Assert.Equal(Application.Settings.Grid.Enabled, ((StateButtonTool)m_program.Tool("Grid")).Checked);

            m_program.Click("MDILayoutCascade");
            m_program.Click("TabbedMDI");

            var shown = Dialogs.Answer(() => m_program.Click("AppSettings"), f => DialogResult.Cancel);
            shown.AddRange(Dialogs.Answer(() => m_program.Click("VisuSettings"), f => DialogResult.Cancel));
            Assert.Equal(2, shown.Count);
            Application.DocManager.CloseDocument(document);
            Assert.Empty(document.Views);
        }
    }
}
