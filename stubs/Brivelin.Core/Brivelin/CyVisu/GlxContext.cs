// Stand-in for the program's missing core framework: the GL context of a 3D view.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Brivelin.CyVisu
{
	/// <summary>
	/// A GLX context on Mono's X11 connection: on a view's window, or on an offscreen pbuffer.
	/// Creation gives null and an error text where no context can be had (no X11, no libGL, no
	/// visual); nothing throws.
	/// </summary>
	internal sealed class GlxContext : IDisposable
	{
		private const string Lib = "libGL.so.1";
		private const int GLX_RGBA = 4, GLX_DOUBLEBUFFER = 5, GLX_DEPTH_SIZE = 12, GLX_RED_SIZE = 8;
		private const int GLX_GREEN_SIZE = 9, GLX_BLUE_SIZE = 10, GLX_DRAWABLE_TYPE = 0x8010;
		private const int GLX_RENDER_TYPE = 0x8011, GLX_PBUFFER_BIT = 4, GLX_RGBA_BIT = 1, GLX_RGBA_TYPE = 0x8014;
		private const int GLX_PBUFFER_WIDTH = 0x8041, GLX_PBUFFER_HEIGHT = 0x8040;

		[DllImport(Lib)] private static extern IntPtr glXChooseVisual(IntPtr display, int screen, int[] attributes);
		[DllImport(Lib)] private static extern IntPtr glXCreateContext(IntPtr display, IntPtr visual, IntPtr share, bool direct);
		[DllImport(Lib)] private static extern IntPtr glXChooseFBConfig(IntPtr display, int screen, int[] attributes, out int count);
		[DllImport(Lib)] private static extern IntPtr glXCreatePbuffer(IntPtr display, IntPtr config, int[] attributes);
		[DllImport(Lib)] private static extern void glXDestroyPbuffer(IntPtr display, IntPtr pbuffer);
		[DllImport(Lib)] private static extern IntPtr glXCreateNewContext(IntPtr display, IntPtr config, int renderType, IntPtr share, bool direct);
		[DllImport(Lib)] private static extern bool glXMakeCurrent(IntPtr display, IntPtr drawable, IntPtr context);
		[DllImport(Lib)] private static extern void glXSwapBuffers(IntPtr display, IntPtr drawable);
		[DllImport(Lib)] private static extern void glXDestroyContext(IntPtr display, IntPtr context);
		[DllImport("libX11.so.6")] private static extern int XFree(IntPtr data);

		private IntPtr display;
		private IntPtr drawable;
		private IntPtr context;
		private bool pbuffer;

		private GlxContext() { }

		/// <summary>Mono's X11 display connection and screen; false where WinForms does not run on X11.</summary>
		private static bool GetDisplay(out IntPtr display, out int screen, out string error)
		{
			display = IntPtr.Zero;
			screen = 0;
			error = null;
			// WinForms opens its display when its platform layer starts.
			Type platform = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
			if (platform != null)
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(platform.TypeHandle);
			Type x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
			FieldInfo displayField = x11 == null ? null : x11.GetField("DisplayHandle", BindingFlags.Static | BindingFlags.NonPublic);
			FieldInfo screenField = x11 == null ? null : x11.GetField("ScreenNo", BindingFlags.Static | BindingFlags.NonPublic);
			if (displayField != null)
				display = (IntPtr)displayField.GetValue(null);
			if (screenField != null)
				screen = (int)screenField.GetValue(null);
			if (display == IntPtr.Zero)
				error = "WinForms does not run on an X11 display";
			return error == null;
		}

		/// <summary>A double-buffered context that draws on the window <paramref name="window"/>.</summary>
		public static GlxContext ForWindow(IntPtr window, out string error)
		{
			try
			{
				IntPtr display;
				int screen;
				if (!GetDisplay(out display, out screen, out error))
					return null;
				IntPtr visual = glXChooseVisual(display, screen, new int[] { GLX_RGBA, GLX_DOUBLEBUFFER, GLX_RED_SIZE, 8,
					GLX_GREEN_SIZE, 8, GLX_BLUE_SIZE, 8, GLX_DEPTH_SIZE, 24, 0 });
				if (visual == IntPtr.Zero)
				{
					error = "no GLX visual with RGBA, double buffer and depth";
					return null;
				}
				IntPtr context = glXCreateContext(display, visual, IntPtr.Zero, true);
				XFree(visual);
				if (context == IntPtr.Zero)
				{
					error = "glXCreateContext failed";
					return null;
				}
				GlxContext result = new GlxContext { display = display, drawable = window, context = context };
				if (!result.MakeCurrent())
				{
					result.Dispose();
					error = "glXMakeCurrent failed on the view's window";
					return null;
				}
				return result;
			}
			catch (Exception ex)
			{
				// No libGL or libX11 on this machine.
				error = ex.GetType().Name + ": " + ex.Message;
				return null;
			}
		}

		/// <summary>A context on an offscreen pbuffer of the given size.</summary>
		public static GlxContext Offscreen(int width, int height, out string error)
		{
			try
			{
				IntPtr display;
				int screen;
				if (!GetDisplay(out display, out screen, out error))
					return null;
				int count;
				IntPtr configs = glXChooseFBConfig(display, screen, new int[] { GLX_DRAWABLE_TYPE, GLX_PBUFFER_BIT,
					GLX_RENDER_TYPE, GLX_RGBA_BIT, GLX_RED_SIZE, 8, GLX_GREEN_SIZE, 8, GLX_BLUE_SIZE, 8, GLX_DEPTH_SIZE, 24, 0 }, out count);
				if (configs == IntPtr.Zero || count == 0)
				{
					error = "no GLX frame buffer configuration for a pbuffer";
					return null;
				}
				IntPtr config = Marshal.ReadIntPtr(configs);
				XFree(configs);
				IntPtr buffer = glXCreatePbuffer(display, config, new int[] { GLX_PBUFFER_WIDTH, width, GLX_PBUFFER_HEIGHT, height, 0 });
				IntPtr context = glXCreateNewContext(display, config, GLX_RGBA_TYPE, IntPtr.Zero, true);
				GlxContext result = new GlxContext { display = display, drawable = buffer, context = context, pbuffer = true };
				if (buffer == IntPtr.Zero || context == IntPtr.Zero || !result.MakeCurrent())
				{
					result.Dispose();
					error = "no GLX pbuffer context";
					return null;
				}
				return result;
			}
			catch (Exception ex)
			{
				error = ex.GetType().Name + ": " + ex.Message;
				return null;
			}
		}

		public bool MakeCurrent()
		{
			return context != IntPtr.Zero && glXMakeCurrent(display, drawable, context);
		}

		public void SwapBuffers()
		{
			if (!pbuffer)
				glXSwapBuffers(display, drawable);
		}

		public void Dispose()
		{
			if (context != IntPtr.Zero)
			{
				glXMakeCurrent(display, IntPtr.Zero, IntPtr.Zero);
				glXDestroyContext(display, context);
				context = IntPtr.Zero;
			}
			if (pbuffer && drawable != IntPtr.Zero)
				glXDestroyPbuffer(display, drawable);
			drawable = IntPtr.Zero;
		}
	}
}
