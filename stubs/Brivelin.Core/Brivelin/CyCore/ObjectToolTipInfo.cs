// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
namespace Brivelin.CyCore
{
    /// <summary>What a view's tool tip tells of the object under the pointer.</summary>
    public class ObjectToolTipInfo
    {
        public ObjectToolTipInfo(IBaseObject baseObject, string text)
        {
            BaseObject = baseObject;
            Text = text;
        }

        /// <summary>A tool tip whose text the object sets (ToolTipText).</summary>
        public ObjectToolTipInfo()
        {
        }

        /// <summary>The tool tip's text (the same as Text).</summary>
        public string ToolTipText
        {
            get { return Text; }
            set { Text = value; }
        }

        public IBaseObject BaseObject { get; private set; }

        public string Text { get; private set; }
    }
}
