/*
 * Checks the start-wizard plug-in through the main window of the shared program. Its menu entries
 * are run by calling the menu tool's click handler with a constructed menu item. The start dialog
 * and the new-project wizard are answered through Dialogs.Answer, and each wizard page's data
 * object is filled in the property grid before Next is clicked. After the wizard, a point handed
 * through the fixture places the contour, and the tests read back the stories, walls, roof, north
 * arrow and settings. Every document is closed before and after each test, and settings a test
 * changes are put back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using Brivelin.PlugIns.StartWizard.Tools;
using FenviVan.MelvaTix.Elements.Roof;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.StartWizard.Tests
{
    using Brivelin.ZenlaFen.Tests;

    /// <summary>The start dialog and the new-project wizard as the program loaded them, behind the licence check.</summary>
    [Collection("Program")]
    public class StartWizardTests : IDisposable
    {
        private readonly ProgramFixture _program;

        public StartWizardTests(ProgramFixture program)
        {
            _program = program;
            _program.EnsureWindow();
            // ToArray takes a snapshot, since closing a document removes it from DocList while it
            // would still be enumerated.
            foreach (Document document in Application.DocList.ToArray())
            {
                Application.DocManager.CloseDocument(document);
            }
        }

        public void Dispose()
        {
            foreach (Document document in Application.DocList.ToArray())
            {
                Application.DocManager.CloseDocument(document);
            }
        }

        [Fact]
        public void PlugInLoadsAndRegistersItsMenuRibbonAndMessage()
        {
            Assert.Contains(Application.PlugIns, p => p is StartWizard);
            // Each entry's resource guid must resolve to a tool registered in the window.
            foreach (string entry in new[] { "PlugInMenuSelectProjects", "PlugInMenuLoadProject", "PlugInMenuWebside" })
            {
                Assert.NotNull(_program.Tool(ResourceHelper.GetGuid(entry).ToString()));
            }
            // The start dialog's message is registered under startWizardMessage with the text key
            // strStartWizard.
            Assert.Equal("strStartWizard", Application.Settings.Message.Texts[StartWizard.startWizardMessage]);
        }

        [Fact]
        public void StartDialogOpensTheClickedSampleProjectAndKeepsTheShowAgainChoice()
        {
            // The sample the program ships in its project folder, read by the program's document loader.
            string sample = Path.Combine(IOManager.IORegistry[CyFileType.Project].DefaultPaths.GetDefaultPath(), "Samples", "Sample.cyc");
            try
            {
                List<string> shown = Dialogs.Answer(() => ClickMenuEntry("PlugInMenuSelectProjects"), form =>
                {
                    // The start dialog has one check box inside a child control and one sample
                    // picture in its flow panel; unticking the box and raising the picture's
                    // protected OnClick opens the sample as a user's click would.
                    form.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<CheckBox>()).Single().Checked = false;
                    PictureBox item = form.Controls.OfType<FlowLayoutPanel>().SelectMany(c => c.Controls.OfType<PictureBox>()).Single();
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, new object[] { EventArgs.Empty });
                    return DialogResult.OK;
                });

                Assert.StartsWith("StartWizardDialog: strStartWizard", shown.Single());
                Assert.Equal(Path.GetFullPath(sample), Application.ActiveDocument.DocumentFileName);
                // The unticked box is stored both in the message state and in the plug-in
                // configuration category; the finally block turns the message back on for later
                // tests.
                Assert.False(Application.Settings.Message.MessageStates[StartWizard.startWizardMessage]);
                string category = Application.Settings.Message.GetCategoryName(Brivelin.CyUtil.Configuration.CyConfigCategoryType.Plugin);
                Assert.False(GlobalConfig.Categories[category, true].GetValue(StartWizard.startWizardMessage, true));
            }
            finally
            {
                Application.Settings.Message.MessageStates[StartWizard.startWizardMessage] = true;
            }
        }

        [Fact]
        public void NewProjectWizardSetsUpTheWindowAndBuildsWallsStoriesAndRoofAtThePlacedPoint()
        {
            // Wizard calls this fill once per page; each cast matches only its own page type, so
            // the other blocks do nothing there.
            Dialogs.Answer(() => ClickMenuEntry("PlugInMenuLoadProject"), form => Wizard(form, page =>
            {
                var plan = page as NewPlanData;
                if (plan != null)
                {
                    plan.Width = 12;
                    plan.Length = 9;
                    plan.WallDepth = 0.3;
                    // The alignment is given in degrees; 30 comes back below as the north arrow's
                    // rotation in radians.
                    plan.Alignment = 30;
                    // Keeping the settings is what lets the second wizard at the end start with
                    // width 12.
                    plan.SaveSettings = true;
                }
                var owner = page as ProjectOwnerDataDialog;
                if (owner != null)
                {
                    owner.OwnerData.Name = "Owner";
                    owner.SideData.City = "Site";
                }
                var settings = page as SettingsPropertyDialog;
                if (settings != null)
                {
                    settings.GridSize = 0.5;
                    settings.Scale = 50;
                }
                var stories = page as NewStoryData;
                if (stories != null)
                {
                    // Adds a 2.5 upper story to the list the page already holds; the ground story
                    // of 2.75 comes from the page itself, as the levels below show.
                    stories.StoryData.Add(new StoryInfo("Upper", 2.5));
                }
                var roof = page as NewRoofData;
                if (roof != null)
                {
                    roof.RoofType = RoofWizardType.Hip;
                    // Index 1 is the second story, the upper one added above.
                    roof.StoryIndex = 1;
                }
            }, DialogResult.OK));
            Document document = Application.ActiveDocument;
            // After OK a contour-placing tool waits on the stack; nothing is built until a point
            // is given.
            Assert.IsType<ToolPlaceContour>(document.ToolStack.Peek());
            Assert.Equal("Owner", ((ProjectOwnerAdressData)document.DataObjects.GetTypedObject(typeof(ProjectOwnerAdressData))).Name);
            Assert.Equal("Site", ((ProjectSiteAdressData)document.DataObjects.GetTypedObject(typeof(ProjectSiteAdressData))).City);
            Assert.Equal(0.5, Application.Settings.Grid.GridSize);
            Assert.Equal(50, ((BView2D)Application.ActiveView.ViewMap.ViewFoil).ViewProps.Scale);

            // The project's north arrow (a template brings it) is turned to the plan's alignment.
            var northArrow = new BNorthArrow(document);
            // It must exist before the point is placed, because the rotation is checked on this
            // very object afterwards.
            document.Insert(northArrow, AECManager.GetEnvironment(document), Document.UndoMode.WithoutUndo);

            // Worked rectangle: (2, 3) is the first corner, width 12 runs along x to 14 and length
            // 9 along y to 12, and the four centre lines go round counter-clockwise as listed
            // below.
            _program.HandPoint(2, 3);

            BBuilding building = AECManager.GetEnvironment(document).CurrentBuilding;
            // Levels stack on heights: the upper story starts at 0 + 2.75 = 2.75.
            Assert.Equal(new[] { 0.0, 2.75 }, building.Stories.Select(s => s.Level));
            Assert.Equal(new[] { 2.75, 2.5 }, building.Stories.Select(s => s.Height));
            List<BaseWall> walls = AECManager.GetEnvironment(document).GetObjects(ObjectSearchScope.ActiveStory, building.Stories[0], typeof(BaseWall)).Cast<BaseWall>().ToList();
            Assert.Equal(new[] { "(2, 3) (14, 3)", "(14, 3) (14, 12)", "(14, 12) (2, 12)", "(2, 12) (2, 3)" },
                         walls.Select(w => string.Format("({0}, {1}) ({2}, {3})", w.CenterLine.p1.x, w.CenterLine.p1.y, w.CenterLine.p2.x, w.CenterLine.p2.y)));
            Assert.All(walls, w => Assert.Equal(0.3, w.Thickness, 9));
            // The walls take the plan's wall depth of 0.3 as thickness and the ground story's 2.75
            // as height.
            Assert.All(walls, w => Assert.Equal(2.75, (double)w.Height, 9));
            // The hip roof is put on the upper story; its sections' creases are the roof engine's work.
            Assert.Same(building.Stories[1], building.Stories[1].CurrentFoil.BaseObjectList.OfType<BaseRoofShape>().Single().ParentStory);
            // 30 degrees is about 0.5236 radians, compared to nine places.
            Assert.Equal(Util.DegreesToRadians(30), northArrow.Props.Rotation, 9);

            // The plan's settings were kept: the next wizard starts with them.
            double width = 0;
            // The second run only reads the plan page's width and is cancelled; the document built
            // above stays active.
            Dialogs.Answer(() => ClickMenuEntry("PlugInMenuLoadProject"), form => Wizard(form, page =>
            {
                if (page is NewPlanData)
                {
                    width = ((NewPlanData)page).Width;
                }
            }, DialogResult.Cancel));
            Assert.Equal(12, width);
            Assert.Same(document, Application.ActiveDocument);
        }

        [Fact]
        public void TheTopStoryIsRaisedToTheRidgeHeightFromItsOwnLevel()
        {
            Dialogs.Answer(() => ClickMenuEntry("PlugInMenuLoadProject"), form => Wizard(form, page =>
            {
                var stories = page as NewStoryData;
                if (stories != null)
                {
                    // Replaces the page's list so both heights are known: ground 2.75 and upper
                    // 2.5.
                    stories.StoryData = new List<StoryInfo> { new StoryInfo("Ground", 2.75), new StoryInfo("Upper", 2.5) };
                }
                var roof = page as NewRoofData;
                if (roof != null)
                {
                    roof.RoofType = RoofWizardType.Flat;
                    // Worked height: the upper story's level is 2.75, so reaching a ridge height
                    // of 6 from it takes 6 - 2.75 = 3.25, which replaces the 2.5 entered.
                    roof.RidgeHeight = 6;
                }
            }, DialogResult.OK));
            Document document = Application.ActiveDocument;
            document.Insert(new BNorthArrow(document), AECManager.GetEnvironment(document), Document.UndoMode.WithoutUndo);

            _program.HandPoint(2, 3);

            BBuilding building = AECManager.GetEnvironment(document).CurrentBuilding;
            Assert.Equal(new[] { 0.0, 2.75 }, building.Stories.Select(s => s.Level));
            // Rounded to six places so floating error from the subtraction cannot fail the
            // comparison.
            Assert.Equal(new[] { 2.75, 3.25 }, building.Stories.Select(s => Math.Round(s.Height, 6)));
        }

        [Fact]
        public void CancelledWizardClosesTheDocumentItOpenedAndRestoresTheUnits()
        {
            // The flags are saved first; after Cancel they must equal this saved value again.
            UnitFlags flags = Application.Settings.Unit.Flags;
            Dialogs.Answer(() => ClickMenuEntry("PlugInMenuLoadProject"), form => Wizard(form, page =>
            {
                var settings = page as SettingsPropertyDialog;
                if (settings != null)
                {
                    settings.UseImperial = true;
                }
                // Runs for every page, so the flags are still changed at the moment the wizard is
                // cancelled.
                Application.Settings.Unit.Flags = UnitFlags.CenturyMetre;
            }, DialogResult.Cancel));

            // Cancelling closes the document the wizard opened, leaving none active and none
            // listed.
            Assert.Null(Application.ActiveDocument);
            Assert.Empty(Application.DocList);
            Assert.Equal(flags, Application.Settings.Unit.Flags);
        }

        [Fact]
        public void AlignmentIsNamedByTheBandOfItsRoundedDegrees()
        {
            // Degrees are rounded to a whole number before the band is chosen: 44.4 becomes 44 in
            // South, 44.6 becomes 45 in SouthEast, and exactly 360 gives the bare strDegrees with
            // no number.
            Assert.Equal("44strDegreesSouth", StartWizard.GetAlignmentDirection(Util.DegreesToRadians(44.4)));
            Assert.Equal("45strDegreesSouthEast", StartWizard.GetAlignmentDirection(Util.DegreesToRadians(44.6)));
            Assert.Equal("100strDegreesEast", StartWizard.GetAlignmentDirection(Util.DegreesToRadians(100)));
            Assert.Equal("359strDegreesSouthWest", StartWizard.GetAlignmentDirection(Util.DegreesToRadians(359)));
            Assert.Equal("strDegrees", StartWizard.GetAlignmentDirection(Util.DegreesToRadians(360)));
        }

        /// <summary>Goes through the wizard's pages with Next, letting the action fill each, and closes it with the answer.</summary>
        private static DialogResult Wizard(Form form, Action<CyDialogData> fill, DialogResult answer)
        {
            // The wizard shows each page's data object in its single property grid, and Next is
            // found by its text in the single flow panel.
            var grid = form.Controls.OfType<PropertyGrid>().Single();
            Button next = form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Next >");
            while (true)
            {
                // Fill runs once per page, the last page included, before Next is checked.
                fill((CyDialogData)grid.SelectedObject);
                // A disabled Next marks the last page; the answer is handed back for
                // Dialogs.Answer to close the form with.
                if (!next.Enabled)
                {
                    return answer;
                }
                // PerformClick raises the click at once, so the next pass fills whatever object
                // the grid shows then.
                next.PerformClick();
            }
        }

        /// <summary>
        /// Runs the entry of the plug-in's menu in the main window as the window does on a click (its
        /// handler with the entry's id).
        /// </summary>
        private void ClickMenuEntry(string entry)
        {
            Guid menuID = ResourceHelper.GetGuid("PlugInMenu");
            // Finds the plug-in menu by its id in the window's m_MenuAllData list through the
            // fixture, reading each item's public menuID field.
            object menu = ((System.Collections.IEnumerable)ProgramFixture.Field(_program.Window, "m_MenuAllData")).Cast<object>()
                .Single(m => (Guid)m.GetType().GetField("menuID").GetValue(m) == menuID);
            // In the menu's toolMenuEntryMap, keeps the Key whose MenuEntry value has the wanted
            // EntryID; the pairs are read through their Key and Value properties.
            var tool = (ToolBase)((System.Collections.IEnumerable)menu.GetType().GetField("toolMenuEntryMap").GetValue(menu)).Cast<object>()
                .Where(pair => ((MenuEntry)pair.GetType().GetProperty("Value").GetValue(pair)).EntryID == ResourceHelper.GetGuid(entry))
                .Select(pair => pair.GetType().GetProperty("Key").GetValue(pair)).Single();
            var menuBar = (UltraToolbar)ProgramFixture.Field(_program.Window, "_plugInMenuBar");
            // A menu item tagged with the plug-in menu tool of the window's plug-in menu bar,
            // holding a fresh entry item in its drop-down, is what ItemClicked is handed below.
            var menuItem = new ToolStripMenuItem { Tag = menuBar.Tools[menuID.ToString()] };
            var entryItem = new ToolStripMenuItem();
            menuItem.DropDownItems.Add(entryItem);
            MethodInfo clicked = typeof(ToolBase).GetMethod("ItemClicked", BindingFlags.Instance | BindingFlags.NonPublic);
            // Invokes the protected ItemClicked on the tool stored under the entry's key, with the
            // entry item as sender and no event args.
            clicked.Invoke(((PopupMenuTool)menuItem.Tag).Tools[tool.Key], new object[] { entryItem, null });
            // DoEvents processes the messages the click queued before the caller goes on.
            System.Windows.Forms.Application.DoEvents();
        }
    }
}
