/*
 * Data tree for the roof surface report. ValueSurStory holds ValueSurRoof entries, which hold
 * ValueSurCommon surfaces, which in turn hold ValueSurHole openings. Areas are plain fields, and
 * the four preview bitmaps sit behind combined get and set methods.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Presentation;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyCore.Export;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyRoof;
using Brivelin.CyGUI.Dialogs;
using Brivelin.CyAEC.Dialogs;
using Brivelin.CyUtil;
using FenviVan.MelvaTix.Elements.Roof;


namespace FenviVan.MelvaTix.IxreTia {
    public class ValueSurStory {
        public string name = "";
        public List<ValueSurRoof> roofs = new List<ValueSurRoof>( );
        public ValueSurStory(string name) {
            this.name = name;
        }
    }
    public class ValueSurRoof {
        public string name = "";
        /// <summary>
        /// Holds the story dialog title that GetRoofSurfaceList groups by.
        /// </summary>
        public string story = "";
        public List<ValueSurCommon> surfaces = new List<ValueSurCommon>( );
        public ValueSurRoof(string name, string story) {
            this.name = name;
            this.story = story;
        }
    }
    public class ValueSurCommon {
        public string name = "";
        /// <summary>
        /// For a surface this is the label of its roof or dormer; for an opening it is the label of
        /// its surface.
        /// </summary>
        public string parent = "";
        public string comment = "";
        public double valCompArea;
        public double valInnrArea;
        public double valOutrArea;
        public List<ValueSurHole> holes = new List<ValueSurHole>( );
        Bitmap bmpMainView;
        Bitmap bmpCompArea;
        Bitmap bmpOutrArea;
        Bitmap bmpInnrArea;

        public ValueSurCommon(string name) {
            this.name = name;
        }
        /// <summary>
        /// Combined accessor: a non-null bitmap is stored and null is returned, while passing null
        /// returns the stored bitmap, which is null until one is set. The three methods below
        /// follow the same rule, so a slot cannot be cleared through them.
        /// </summary>
        public Bitmap BitmapMainView(Bitmap bmp) {
            if (bmp == null) {
                return bmpMainView;
            }
            else {
                this.bmpMainView = bmp;
                return null;
            }
        }

        public Bitmap BitmapCompArea(Bitmap bmp) {
            if (bmp == null) {
                return bmpCompArea;
            }
            else {
                this.bmpCompArea = bmp;
                return null;
            }
        }

        public Bitmap BitmapOutrArea(Bitmap bmp) {
            if (bmp == null) {
                return bmpOutrArea;
            }
            else {
                this.bmpOutrArea = bmp;
                return null;
            }
        }

        public Bitmap BitmapInnrArea(Bitmap bmp) {
            if (bmp == null) {
                return bmpInnrArea;
            }
            else {
                this.bmpInnrArea = bmp;
                return null;
            }
        }
    }
    /// <summary>
    /// An opening reuses every field of a surface; RoofSurfaceListElements never fills its holes
    /// list.
    /// </summary>
    public class ValueSurHole : ValueSurCommon {
        public ValueSurHole(string name ) : base( name ) {
        }
    }
}
