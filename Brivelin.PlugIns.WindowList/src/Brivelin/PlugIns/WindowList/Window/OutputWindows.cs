/*
 * Holds one row of the window report: a rendered sketch, the window's size, materials and
 * description, and how many identical windows the row stands for, with their object GUIDs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.WindowList.Window
{
    public class OutputWindows
    {
        /// <summary>
        /// The copy gets its own Bitmap and its own GUID list, so the source picture can be
        /// disposed and later additions to EqualWindows stay apart.
        /// </summary>
        public OutputWindows(OutputWindows window)
        {
            this.FirstGuid = new Guid(window.FirstGuid.ToString());
            this.Picture = new Bitmap(window.Picture);
            this.Width = window.Width;
            this.Height = window.Height;
            this.Quantity = window.Quantity;
            this.EqualWindows = new List<Guid>(window.EqualWindows);
            this.Materials = window.Materials;
            this.Description = window.Description;
        }

        /// <summary>
        /// Only EqualWindows is created here; Picture and the strings start as null.
        /// </summary>
        public OutputWindows()
        {
            this.EqualWindows = new List<Guid>();
        }

        public Guid FirstGuid { get; set; }
        public Bitmap Picture { get; set; }
        public Double Width { get; set; }
        public Double Height { get; set; }
        public Int32 Quantity { get; set; }
        public List<Guid> EqualWindows { get; set; }
        public string Materials { get; set; }
        public string Description { get; set; }
    }
}
