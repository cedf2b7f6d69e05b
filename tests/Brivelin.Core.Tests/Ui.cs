using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyUtil;
using Xunit;

namespace Brivelin.Core.Tests
{
	/// <summary>
	/// Answers modal dialogs the way a user would: a timer runs the steps in turn while the dialogs
	/// are open; a step returns false until its dialog is there.
	/// </summary>
	internal static class Ui
	{
		public static void Script(Action start, params Func<bool>[] steps)
		{
			int next = 0;
			Stopwatch watch = Stopwatch.StartNew();
			using (Timer timer = new Timer())
			{
				timer.Interval = 20;
				timer.Tick += delegate
				{
					if (next < steps.Length && steps[next]())
					{
						next++;
					}
					else if (watch.Elapsed.TotalSeconds > 20)
					{
						// Unblock a test whose dialog never appeared or never closed.
						foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
						{
							form.Close();
						}
					}
				};
				timer.Start();
				start();
			}
			Assert.Equal(steps.Length, next);
		}

		public static T Open<T>() where T : Form
		{
			return Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
		}

		public static T Find<T>(Control root, string name) where T : Control
		{
			return (T)root.Controls.Find(name, true).Single();
		}

		/// <summary>Clicks the button after the current step has returned (it may open a modal dialog).</summary>
		public static void Click(Form form, string button)
		{
			form.BeginInvoke((Action)(() => Find<Button>(form, button).PerformClick()));
		}

		/// <summary>Paints the control as it is shown.</summary>
		public static Bitmap Paint(Control control)
		{
			Bitmap bitmap = new Bitmap(control.Width, control.Height);
			control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
			return bitmap;
		}

		public static Form Host(Control control, int width, int height)
		{
			Form form = new Form();
			control.SetBounds(0, 0, width, height);
			form.Controls.Add(control);
			form.Show();
			return form;
		}
	}

	/// <summary>
	/// Gives each test its own program data folder and user folder, with the line types loaded;
	/// the folders in use before are restored afterwards.
	/// </summary>
	public abstract class DataFolderTest : IDisposable
	{
		protected readonly string Folder = Path.Combine(Path.GetTempPath(), "core-tests-" + Guid.NewGuid().ToString("N"));

		private readonly string appDataPath = GlobalConfig.AppDataPath;
		private readonly string userDataPath = GlobalConfig.UserDataPath;

		protected DataFolderTest()
		{
			GlobalConfig.AppDataPath = Path.Combine(Folder, "Data");
			GlobalConfig.UserDataPath = Path.Combine(Folder, "User");
			GlobalConfig.Initialize();
			LineProperties.LoadUserTypes();
		}

		public void Dispose()
		{
			GlobalConfig.AppDataPath = appDataPath;
			GlobalConfig.UserDataPath = userDataPath;
			GlobalConfig.Initialize();
			LineProperties.LoadUserTypes();
			if (Directory.Exists(Folder))
			{
				Directory.Delete(Folder, true);
			}
		}
	}
}
