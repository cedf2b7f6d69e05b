using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.ZenlaFen.Tests;
using static Brivelin.ZenlaFen.Tests.Dialogs;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.ConstructionalParts.Tests
{
    /// <summary>Edit > Properties on the elements that the plug-in's tools made: the values typed on their pages reach the element on OK.</summary>
    [Collection("Constructional parts program")]
    public class PropertiesPagesTests : IDisposable
    {
        private readonly ProgramFixture m_program;
        private readonly Document m_document;
        private readonly List<string> m_faults = new List<string>();

        public PropertiesPagesTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
            m_document = m_program.NewDocument();
        }

        public void Dispose()
        {
            Application.DocManager.CloseDocument(m_document);
        }

        private ViewMap View
        {
            get { return (ViewMap)Application.ActiveView.ViewMap; }
        }

        /// <summary>Clicks the entry of the key and then the points in the view; dialogs are answered with OK.</summary>
        private void Use(string key, params double[] xy)
        {
            Dialogs.Answer(() =>
            {
                m_program.Click(ResourceHelper.GetGuid(key).ToString());
                for (int i = 0; i + 1 < xy.Length; i += 2)
                    View.HandPoint(new Vector3(xy[i], xy[i + 1], 0));
            }, f => DialogResult.OK);
        }

        private T Single<T>()
        {
            return new IBaseObject[] { m_document.DocumentGroup, m_document.FoilShell }.SelectMany(m_document.GetAllObjects).OfType<T>().Single();
        }

        /// <summary>The opening of the type in the wall.</summary>
        private T Opening<T>()
        {
            return Single<BaseWall>().Children.OfType<T>().Single();
        }

        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// Answers the dialog that the action opens: types the values (editor name, value) into the editors of those
        /// names, as a user does (the text, then Enter), and answers. The places where a control can't be read and the
        /// tabs without their text are kept as faults.
        /// </summary>
        private void Type(Action open, DialogResult answer, params object[] values)
        {
            Assert.NotEmpty(Dialogs.Answer(open, form =>
            {
                // Whatever is missing is kept as a fault: the dialog is closed all the same.
                m_faults.AddRange(Dialogs.LayoutFaults(form));
                m_faults.AddRange(All(form).OfType<TabPage>().Where(tab => tab.Text.StartsWith("str")).Select(tab => "tab text " + tab.Text));
                for (int i = 0; i + 1 < values.Length; i += 2)
                {
                    NumericEditor editor = All(form).OfType<NumericEditor>().FirstOrDefault(e => e.Name == (string)values[i] && e.Enabled);
                    if (editor == null)
                    {
                        m_faults.Add("no editor " + values[i] + " in " + form.Text);
                        continue;
                    }
                    TypeInto(editor, (double)values[i + 1]);
                }
                return m_faults.Count == 0 ? answer : DialogResult.Cancel;
            }));
            Assert.Empty(m_faults);
        }

        /// <summary>Types the value into the editor as a user does: the text, then Enter.</summary>
        private static void TypeInto(NumericEditor editor, double value)
        {
            TextBox text = editor.Controls.OfType<TextBox>().Single();
            text.Text = value.ToString();
            typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(text, new object[] { new KeyEventArgs(Keys.Enter) });
        }

        /// <summary>Selects the element under the point (no tool running) and opens Edit > Properties: the values typed, answered.</summary>
        private void EditProperties(double x, double y, DialogResult answer, params object[] values)
        {
            m_document.ToolStack.AbortAllTools();
            View.HandPoint(new Vector3(x, y, 0));
            Type(() => m_program.Click("EditProperties"), answer, values);
        }

        [Fact]
        public void AWallsHeightAndThicknessTypedOnItsPageChangeItOnOkAndNotOnCancel()
        {
            Use("WallHow2", 0, 0, 6, 0);
            BaseWall wall = Single<BaseWall>();
            EditProperties(3, 0.05, DialogResult.Cancel, "edtHeight", 3.1, "edtThickness", 0.3);
            Assert.Equal(new[] { 2.5, 0.24 }, new[] { wall.Height, wall.Thickness });
            EditProperties(3, 0.05, DialogResult.OK, "edtHeight", 3.1, "edtThickness", 0.3);
            Assert.Equal(new[] { 3.1, 0.3 }, new[] { wall.Height, Math.Round(wall.Thickness, 9) });
        }

        [Fact]
        public void ABearersHeightAndThicknessTypedOnItsPageChangeIt()
        {
            Use("BearerUnderBeam");
            Use("BearerHow2", 0, 0, 4, 0);
            BaseBearer bearer = Single<BaseBearer>();
            double top = bearer.TopLevel;
            EditProperties(2, 0.05, DialogResult.OK, "edtHeight", 0.4, "edtThickness", 0.3);
            // An under beam keeps its top.
            Assert.Equal(new[] { 0.4, 0.3, top, top - 0.4 }, new[] { bearer.Height, bearer.Thickness, bearer.TopLevel, bearer.BottomLevel }.Select(v => Math.Round(v, 9)));
        }

        [Fact]
        public void ADoorsSizeTypedOnItsPagesChangesIt()
        {
            Use("WallHow2", 0, 0, 8, 0);
            // The door, then how it is placed, as a user clicks them (a how entry clicked unticks the how entries of the other kinds).
            Use("DoorToolDefault");
            Use("DoorHowFree", 2, 0);
            BaseDoor door = Opening<BaseDoor>();
            EditProperties(2.2, 0.05, DialogResult.OK, "edtWidth", 0.9, "edtHeight", 2.1, "edtFrameWidth", 0.06);
            Assert.Equal(new[] { 0.9, 2.1, 0.06 }, new[] { door.Width, door.Height, ((Brivelin.CyAEC.Elements.Openings.BaseDoorProperties)door.Properties.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Openings.BaseDoorProperties))).FrameWidth });
        }

        [Fact]
        public void AWindowsSizeTypedOnItsPagesChangesIt()
        {
            Use("WallHow2", 0, 0, 8, 0);
            Use("WindowToolConstruction", 4, 0);
            BaseWindowConstruction window = Opening<BaseWindowConstruction>();
            EditProperties(4.2, 0.05, DialogResult.OK, "edtWidth", 1.2, "edtHeight", 1.4);
            Assert.Equal(new[] { 1.2, 1.4 }, new[] { window.Width, window.Height });
        }

        [Fact]
        public void AHolesSizeTypedOnItsPageChangesIt()
        {
            Use("WallHow2", 0, 0, 8, 0);
            Use("HoleWallTool");
            Use("HoleHowFree", 4, 0);
            BaseHole hole = Opening<BaseHole>();
            EditProperties(4.2, 0.05, DialogResult.OK, "numElementWidth", 0.8, "numElementHeight", 0.6);
            Assert.Equal(new[] { 0.8, 0.6 }, new[] { hole.Width, hole.Height });
        }

        [Fact]
        public void ACeilingsThicknessTypedOnItsPageChangesIt()
        {
            Use("CeilingHowRect", 0, 0, 6, 4);
            BaseCeiling ceiling = Single<BaseCeiling>();
            EditProperties(3, 2, DialogResult.OK, "edtHeight", 0.3);
            Assert.Equal(0.3, ceiling.Thickness, 9);
        }

        /// <summary>
        /// Selects the element under the point, opens Edit > Properties, shows the tab of the layout page as a user clicks
        /// it and does there what the action does (it returns what the page showed); answered with OK.
        /// </summary>
        private T EditLayout<T>(double x, double y, Func<Control, T> onPage)
        {
            m_document.ToolStack.AbortAllTools();
            View.HandPoint(new Vector3(x, y, 0));
            T shown = default(T);
            Assert.NotEmpty(Dialogs.Answer(() => m_program.Click("EditProperties"), form =>
            {
                Control page = All(form).Single(c => c.Name == "LayoutPropertiesPage");
                ((TabControl)page.Parent.Parent).SelectedTab = (TabPage)page.Parent;
                shown = onPage(page);
                return DialogResult.OK;
            }));
            return shown;
        }

        [Fact]
        public void AWallsLayersAddedTypedMovedAndDeletedOnItsLayoutPageAreItsLayersOnOk()
        {
            Use("WallHow2", 0, 0, 8, 0);
            BaseWall wall = Single<BaseWall>();
            // Its layer listed; a new one above it, a name typed (typing leaves no item selected), the renamed layer picked, its width typed.
            int listed = EditLayout(4, 0.05, page =>
            {
                ComboBox layers = Get<ComboBox>(page, "cboLayer");
                int count = layers.Items.Count;
                Get<Button>(page, "btnNewTop").PerformClick();
                layers.SelectedIndex = -1;
                layers.Text = "Brick";
                layers.SelectedIndex = layers.Items.IndexOf("Brick");
                TypeInto(Get<NumericEditor>(page, "numWidth"), 0.1);
                return count;
            });
            Assert.Equal(1, listed);
            Assert.Equal(new[] { 0.1, 0.24 }, wall.LayoutProps.Layers.Select(layer => Math.Round(layer.Width, 9)));
            Assert.Equal(new[] { "Brick", "" }, wall.LayoutProps.Layers.Select(layer => layer.Name));
            Assert.Equal(0.34, wall.Thickness, 9);
            // The first moved below the second; the first (now the wall's old layer) picked and deleted: the last can't be.
            bool lastDeletable = EditLayout(4, 0.05, page =>
            {
                Get<Button>(page, "btnDown").PerformClick();
                Get<ComboBox>(page, "cboLayer").SelectedIndex = 0;
                Get<Button>(page, "btnDelete").PerformClick();
                return Get<Button>(page, "btnDelete").Enabled;
            });
            Assert.False(lastDeletable);
            Assert.Equal(new[] { 0.1 }, wall.LayoutProps.Layers.Select(layer => Math.Round(layer.Width, 9)));
            Assert.Equal(0.1, wall.Thickness, 9);
        }

        [Fact]
        public void ACeilingsAndAnUpstandBeamsLayerWidthTypedOnTheirLayoutPageIsTheirs()
        {
            Use("CeilingHowRect", 0, 0, 6, 4);
            BaseCeiling ceiling = Single<BaseCeiling>();
            int listed = EditLayout(3, 2, page =>
            {
                TypeInto(Get<NumericEditor>(page, "numWidth"), 0.22);
                return Get<ComboBox>(page, "cboLayer").Items.Count;
            });
            // The layers that its quantities read.
            Assert.Equal(new[] { 1, 0.22, 0.22 }, new[] { listed, ceiling.Layout.Layers.Single().Width, ceiling.Thickness }.Select(v => Math.Round(v, 9)));
            Use("BearerUpstandBeam");
            Use("BearerHow2", 10, 0, 14, 0);
            BaseBearer bearer = Single<BaseBearer>();
            listed = EditLayout(12, 0.05, page =>
            {
                TypeInto(Get<NumericEditor>(page, "numWidth"), 0.2);
                return Get<ComboBox>(page, "cboLayer").Items.Count;
            });
            Assert.Equal(new[] { 1, 0.2, 0.2 }, new[] { listed, bearer.LayoutProps.Layers.Single().Width, bearer.Thickness }.Select(v => Math.Round(v, 9)));
        }

        [Fact]
        public void ASupportsSizeTypedOnItsPageChangesIt()
        {
            Use("SupportRectTool", 3, 3);
            BaseSupport support = Single<BaseSupport>();
            // Picked by a click on it.
            EditProperties(3, 3, DialogResult.OK, "edtWidth", 0.3, "edtDepth", 0.4);
            Assert.Equal(new[] { 0.3, 0.4 }, new[] { support.Width, support.Depth });
        }

        [Fact]
        public void AChimneysSizeTypedOnItsPageChangesIt()
        {
            Use("ChimneyTool");
            Use("Chimney1", 3, 3);
            BaseChimney chimney = Single<BaseChimney>();
            // Picked by a click on it.
            EditProperties(3, 3, DialogResult.OK, "edtWidth", 0.5, "edtDepth", 0.6);
            Assert.Equal(new[] { 0.5, 0.6 }, new[] { chimney.Width, chimney.Depth });
        }

        /// <summary>Clicks Properties in the running tool's options window; the values typed, OK.</summary>
        private void TypeInToolProperties(params object[] values)
        {
            Button properties = System.Windows.Forms.Application.OpenForms.OfType<Brivelin.CyCore.Tools.ToolOptionsWindow>().Where(w => w.Visible)
                .SelectMany(w => w.Controls.OfType<Brivelin.CyCore.Tools.ToolOptionsControl>()).Single(c => c.ParentTool == m_document.ToolStack.Peek())
                .Controls.OfType<Button>().Single();
            Type(properties.PerformClick, DialogResult.OK, values);
        }

        [Fact]
        public void TheSizeTypedInTheDoorAndWindowToolsPropertiesIsTheNextOpeningsSize()
        {
            Use("WallHow2", 0, 0, 8, 0);
            Use("DoorToolDefault");
            Use("DoorHowFree");
            TypeInToolProperties("edtWidth", 0.9, "edtHeight", 2.05);
            View.HandPoint(new Vector3(2, 0, 0));
            Use("WindowToolConstruction");
            TypeInToolProperties("edtWidth", 1.1, "edtHeight", 1.3);
            View.HandPoint(new Vector3(6, 0, 0));
            BaseDoor door = Opening<BaseDoor>();
            BaseWindowConstruction window = Opening<BaseWindowConstruction>();
            Assert.Equal(new[] { 0.9, 2.05, 1.1, 1.3 }, new[] { door.Width, door.Height, window.Width, window.Height });
        }
    }
}
