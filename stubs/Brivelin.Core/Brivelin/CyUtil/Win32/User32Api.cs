// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Brivelin.CyUtil.Win32
{
    /// <summary>
    /// Window messages between the program's windows: registered message ids (from 0xC000, one per name)
    /// and posting a message to a window of this process, which receives it in its WndProc.
    /// </summary>
    public static class User32Api
    {
        private static readonly Dictionary<string, int> s_messages = new Dictionary<string, int>();
        private static readonly MethodInfo s_wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>The drawing context of a window of this process: the window's handle stands for it (see <see cref="Gdi32Api.GetPixel"/>).</summary>
        public static IntPtr GetDC(IntPtr hWnd)
        {
            return hWnd;
        }

        /// <summary>Gives back a context from <see cref="GetDC"/> (nothing is held).</summary>
        public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
        {
            return 1;
        }

        public static int RegisterWindowMessage(string name)

        {
            lock (s_messages)
            {
                int id;
                if (!s_messages.TryGetValue(name, out id))
                {
                    id = 0xC000 + s_messages.Count;
                    s_messages[name] = id;
                }
                return id;
            }
        }

        /// <summary>Queues the message for the window's thread; false when the handle is no window of this process.</summary>
        public static bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
            {
                return false;
            }
            control.BeginInvoke(new MethodInvoker(() =>
            {
                Message message = Message.Create(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam));
                s_wndProc.Invoke(control, new object[] { message });
            }));
            return true;
        }
    }
}
