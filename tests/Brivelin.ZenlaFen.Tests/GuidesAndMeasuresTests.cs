/*
 * Guide, measuring and dimension tools, each started by its family key and then a How option key,
 * given points through HandPoint and checked through the active foil, the tool stack or the status
 * text. Each test closes its document at the end.
 */
using System.Linq;
using Brivelin.CyCore;
using Brivelin.CyCore.Guides;
using Brivelin.CyCore.Measurement;
using Infragistics.Win;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.ZenlaFen.Tests
{
    /// <summary>The guide, measuring and dimension families of the What bar and their options on the How bar.</summary>
    [Collection("Program")]
    public class GuidesAndMeasuresTests
    {
        private readonly ProgramFixture m_program;

        public GuidesAndMeasuresTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
        }

        [Fact]
        public void AGuideCircleFromTheGuidesMenuAndItsHowOptionIsInsertedAndTheMenuStartsItAgain()
        {
            Document document = m_program.NewDocument();
            BFoil foil = Application.ActiveView.ActiveFoil;

            m_program.Click("GuideCircle");
            // Choosing the circle family makes its How options visible, GuideCircleHow6 among
            // them.
            Assert.Equal(DefaultableBoolean.True, m_program.Tool("GuideCircleHow6").InstanceProps.Visible);
            m_program.Click("GuideCircleHow1");
            m_program.HandPoint(1, 1);
            // From (1, 1) to (4, 5) the distance is √(3² + 4²) = 5, which the guide's P1 to P2
            // distance must equal.
            m_program.HandPoint(4, 5);

            BGuide guide = Assert.Single(foil.BaseObjectList.OfType<BGuide>());
            Assert.Equal(GuideType.Circle, guide.Type);
            Assert.Equal(5, guide.P1.GetDistanceTo(guide.P2), 6);

            // The menu replays the family chosen last, which starts the option chosen last.
            document.ToolStack.AbortAllTools();
            m_program.Click("Guides");
            Assert.IsType<GuideCircleTool>(document.ToolStack.Peek());
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void TheGuidesMenuReplaysAGuideRangeAsARange()
        {
            Document document = m_program.NewDocument();

            m_program.Click("GuideRange");
            m_program.Click("GuideHow1");
            document.ToolStack.AbortAllTools();
            m_program.Click("Guides");

            // The range replays as a GuideLineTool whose ExtensionType is None.
            Assert.Equal(GuideLineExtensionType.None, Assert.IsType<GuideLineTool>(document.ToolStack.Peek()).ExtensionType);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void TheMeasuringFamilysDistanceOptionShowsTheMeasuredDistance()
        {
            Document document = m_program.NewDocument();

            m_program.Click("Measuring");
            m_program.Click("MeasuringDistance");
            m_program.HandPoint(0, 0);
            // From (0, 0) to (3, 4) the distance is √(9 + 16) = 5, shown as "Distance: 5".
            m_program.HandPoint(3, 4);

            Assert.Equal("Distance: 5", m_program.Window.StatusText);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void ASingleDimensionFromTheDimensionMenuAndItsHowOptionIsInserted()
        {
            Document document = m_program.NewDocument();
            BFoil foil = Application.ActiveView.ActiveFoil;

            m_program.Click("SingleMeasurement");
            m_program.Click("SingleMeasurementHow1");
            m_program.HandPoint(0, 0);
            m_program.HandPoint(4, 0);

            BMeasure dimension = Assert.Single(foil.BaseObjectList.OfType<BMeasure>());
            // Points (0, 0) and (4, 0) give a single dimension with the one value 4.
            Assert.Equal(4, Assert.Single(dimension.Values), 6);
            Application.DocManager.CloseDocument(document);
        }
    }
}
