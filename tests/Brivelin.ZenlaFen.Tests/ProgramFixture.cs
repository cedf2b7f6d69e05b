using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using Brivelin.CyUtil.Update;
using Brivelin.CyVisu.Public;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.ZenlaFen.Tests
{
    /// <summary>
    /// Behind the licence check: does what MDIParent.Main does after it (configuration, core, plug-ins,
    /// scene) and opens the main window, with the user's folder in a temporary folder.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        public ProgramFixture()
        {
            TempFolder = Path.Combine(Path.GetTempPath(), "ZenlaFenTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(TempFolder);
            GlobalConfig.UserDataPath = Path.Combine(TempFolder, "User");

            Application.AppGuid = new Guid("{E74F4F84-EFA6-46A8-91CD-9DE3ED514807}");

            GlobalConfig.Initialize();
            VersionResources.Initialize();
            IOManager.Initialize();
            GlobalConfig.ReadExeConfigFile();
            Application.Initialize();
            UpdateManager.Initialize();
            Application.CollectPlugIns();
            Application.RegisterCoreBaseObjectTypes();
            Application.RegisterCoreBaseProperties();
            typeof(MDIParent).GetField("m_ribbonDescriptorID", BindingFlags.Static | BindingFlags.NonPublic)
                              .SetValue(null, Brivelin.CyUtil.Win32.User32Api.RegisterWindowMessage("BriveLinCyViewerInterop"));
            SceneManager.StartupInitialize();
            Application.OnAppInitialized();

            Window = OpenWindow();
        }

        public string TempFolder { get; }

        public MDIParent Window { get; private set; }

        /// <summary>The modal dialogs that the last opening of the window showed (answered with Cancel).</summary>
        public List<string> StartDialogs { get; private set; }

        /// <summary>Creates the main window as Main does, shows it and lets it load.</summary>
        public MDIParent OpenWindow()
        {
            var frame = new MDIParent();
            Invoke(frame, "filltheMenuBarsFromSavedLayout");
            StartDialogs = Dialogs.Answer(() =>
            {
                frame.Show();
                System.Windows.Forms.Application.DoEvents();
            }, null);
            return frame;
        }

        /// <summary>Opens a new main window when the last one was closed (Application.Exit closes every window).</summary>
        public MDIParent EnsureWindow()
        {
            if (Window == null || Window.IsDisposed || !Window.Visible)
            {
                Window = OpenWindow();
            }
            // A test host of another test project may have become the core's main window meanwhile.
            Application.MDIParent = Window;
            return Window;
        }

        /// <summary>Closes the window (saving its layout as closing does) and opens a new one.</summary>
        public MDIParent ReopenWindow()
        {
            // Closing exits the application: its pending quit is taken before the next window opens.
            Dialogs.Answer(() => Window.Close(), f => DialogResult.No);
            System.Windows.Forms.Application.DoEvents();
            Window = OpenWindow();
            return Window;
        }

        /// <summary>Reopens the window with the command line that Main was started with (the arguments the runtime hands to Main).</summary>
        public MDIParent ReopenWindowWithArguments(params string[] args)
        {
            string[] runnerArgs = Environment.GetCommandLineArgs();
            string[] commandLine = new[] { runnerArgs[0] }.Concat(args).ToArray();
            mono_runtime_set_main_args(commandLine.Length, commandLine);
            try
            {
                return ReopenWindow();
            }
            finally
            {
                mono_runtime_set_main_args(runnerArgs.Length, runnerArgs);
            }
        }

        [DllImport("__Internal")]
        private static extern int mono_runtime_set_main_args(int argc, string[] argv);

        /// <summary>A new document through the File menu's "New"; it is shown in a 2D view drawing on its story's foil.</summary>
        public Document NewDocument()
        {
            Click("New");
            return Application.ActiveDocument;
        }

        /// <summary>Clicks the active view at the pixel of a plan point: the view hands the model point to the tool.</summary>
        public void HandPoint(double x, double y)
        {
            var viewMap = (ViewMap)Application.ActiveView.ViewMap;
            viewMap.HandPoint(viewMap.DCtoWC(viewMap.WCtoDC(new Vector3(x, y, 0))));
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>Places a library object at a point with the placing tool (as the viewer pipe's object is placed).</summary>
        public BMeshObject PlaceObject(string name, double x, double y)
        {
            IView view = Application.ActiveView;
            var mesh = new BMeshObject(view.Document, Path.Combine(TempFolder, name + ".cyg"));
            view.Document.ToolStack.Push(new ToolPlaceObject(mesh, view.Document, view.ActiveFoil, "Place", Brivelin.CyCore.Tools.Tool.ExclusiveMode.None), true);
            HandPoint(x, y);
            return mesh;
        }

        /// <summary>Writes a library object's file (name.cyg in the temporary folder): a cube of side 1 around its origin.</summary>
        public void WriteCube(string name)
        {
            IGeometryNode cube = SceneManager.CreateGeometryNode();
            foreach (int[] face in new[] { new[] { 0, 2, 3, 1 }, new[] { 4, 5, 7, 6 }, new[] { 0, 1, 5, 4 }, new[] { 2, 6, 7, 3 }, new[] { 0, 4, 6, 2 }, new[] { 1, 3, 7, 5 } })
            {
                foreach (int corner in face)
                {
                    cube.AddVertex((corner & 1) - 0.5, (corner & 2) / 2 - 0.5, (corner & 4) / 4 - 0.5, 0, 0);
                }
                cube.AddFace();
            }
            SceneManager.WriteSceneNode(cube, Path.Combine(TempFolder, name + ".cyg"));
        }

        public ToolBase Tool(string key)
        {
            return (ToolBase)Window.FindToolByID(key);
        }

        /// <summary>Clicks a tool of the main window as the toolbars manager reports a click.</summary>
        public void Click(string key)
        {
            Window.InvokeToolClickEvent(key);
            System.Windows.Forms.Application.DoEvents();
        }

        public static object Invoke(object target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                                    .First(m => m.Name == method && m.GetParameters().Length == args.Length);
            return info.Invoke(target, args);
        }

        public static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).GetValue(target);
        }

        public void Dispose()
        {
            foreach (Document document in Application.DocList.ToArray())
            {
                Application.DocManager.CloseDocument(document);
            }
            Dialogs.Answer(() => Window.Close(), f => DialogResult.No);
            // Closing the window ends the program (Application.Exit); the quit it leaves is taken here, so that
            // it does not close the first dialog of the tests that run next in this process.
            System.Windows.Forms.Application.DoEvents();
            // The closed window is no longer the core's main window for the tests that run next.
            if (Application.MDIParent == Window)
            {
                Application.MDIParent = null;
            }
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }

    /// <summary>Answers the modal dialogs that an action opens (message boxes, dialogs) and records them.</summary>
    public static class Dialogs
    {
        /// <summary>Runs the action; every modal window it opens is recorded and closed with the answer (Cancel by default).</summary>
        public static List<string> Answer(Action action, Func<Form, DialogResult> answer)
        {
            var shown = new List<string>();
            var known = new HashSet<Form>(System.Windows.Forms.Application.OpenForms.Cast<Form>());
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (known.Contains(form) || !form.Modal)
                    {
                        continue;
                    }
                    known.Add(form);
                    shown.Add(form.GetType().Name + ": " + form.Text + " " + string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)));
                    form.DialogResult = answer != null ? answer(form) : DialogResult.Cancel;
                    form.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return shown;
        }

        /// <summary>The control of that name on a page or window.</summary>
        public static T Get<T>(Control page, string name) where T : Control
        {
            return (T)page.Controls.Find(name, true).Single();
        }

        /// <summary>Answers a file dialog as a user does: types the file name and accepts.</summary>
        public static Func<Form, DialogResult> FileName(string fileName)
        {
            return form =>
            {
                form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = fileName;
                ((Button)form.AcceptButton).PerformClick();
                return DialogResult.OK;
            };
        }

        /// <summary>
        /// The places where a shown window's controls can't be read: a visible control outside its parent's client area,
        /// of no size, or over a visible sibling (within group boxes, panels, pages and tabs). Each tab of a tab control
        /// is shown in turn, as a user clicks it.
        /// </summary>
        public static List<string> LayoutFaults(Control parent)
        {
            var faults = new List<string>();
            if (parent is TabControl)
            {
                foreach (TabPage page in ((TabControl)parent).TabPages)
                {
                    ((TabControl)parent).SelectedTab = page;
                    System.Windows.Forms.Application.DoEvents();
                    if (string.IsNullOrEmpty(page.Text) || page.Text.StartsWith("$"))
                        faults.Add("tab without text: " + page.Text);
                    faults.AddRange(LayoutFaults(page));
                }
                return faults;
            }
            List<Control> shown = parent.Controls.Cast<Control>().Where(c => c.Visible).ToList();
            foreach (Control control in shown)
            {
                string name = parent.Name + "/" + (control.Name.Length > 0 ? control.Name : control.GetType().Name);
                if (control.Width <= 0 || control.Height <= 0)
                    faults.Add(name + " has no size");
                else if (!(parent is ScrollableControl && ((ScrollableControl)parent).AutoScroll) && !parent.ClientRectangle.Contains(control.Bounds))
                    faults.Add(name + " " + control.Bounds + " outside " + parent.ClientRectangle);
                foreach (Control other in shown.Skip(shown.IndexOf(control) + 1))
                    if (control.Bounds.IntersectsWith(other.Bounds))
                        faults.Add(name + " over " + other.Name);
                if (control is GroupBox || control is Panel || control is TabControl || control is UserControl || control is SplitContainer)
                    faults.AddRange(LayoutFaults(control));
            }
            return faults;
        }
    }
}
