// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyCore
{
    /// <summary>
    /// A command an object offers for itself (in the document tree's menu). Each task gets a button
    /// description with an id of its own; two tasks with the same text and handler are equal.
    /// </summary>
    public class CustomTask
    {
        public CustomTask(string text, EventHandler onClick, Shortcut shortcut)
        {
            Text = text;
            OnClick = onClick;
            Shortcut = shortcut;
            ButtonDescription = new ButtonDescription(Guid.NewGuid(), null);
        }

        public string Text { get; private set; }

        public EventHandler OnClick { get; private set; }

        public Shortcut Shortcut { get; private set; }

        public ButtonDescription ButtonDescription { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as CustomTask;
            return other != null && other.Text == Text && Equals(other.OnClick, OnClick);
        }

        public override int GetHashCode()
        {
            return (Text ?? string.Empty).GetHashCode() ^ (OnClick == null ? 0 : OnClick.GetHashCode());
        }
    }
}
