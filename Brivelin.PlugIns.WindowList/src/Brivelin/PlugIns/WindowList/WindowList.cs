/*
 * Adds a menu command that lets the user choose where to look for window constructions, then draws
 * each found window to a bitmap, merges windows whose images match pixel for pixel, and writes the
 * result as a report. The constructor fills the descriptive properties from string resources, and
 * Initialize registers the command. ShowReportDialog runs the dialog, the search, the sketching
 * and the writing in that order. CreateSketch draws and groups the windows, and it calls
 * PicturesAreEqual to compare the images.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyPlugIn;
using Brivelin.PlugIns.ConstructionalParts;
using Brivelin.PlugIns.ConstructionalParts.OpeningConstruction;
using Brivelin.PlugIns.WindowList.Export;
using Brivelin.PlugIns.WindowList.Resources;
using Brivelin.PlugIns.WindowList.Window;
using ObjectSearch;
using ReportWriting;

namespace Brivelin.PlugIns.WindowList
{
    public class WindowList : IPlugIn
    {
        #region Constructor

        public WindowList()
        {
            this.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            this.Name = ResourceHelper.GetString("strPlugInName");
            this.Author = ResourceHelper.GetString("strPlugInAuthor");
            this.Description = ResourceHelper.GetString("strPlugInDescription");
        }

        #endregion

        #region IPlugInImplementation

        public void Initialize(IPlugInHost plugInHost)
        {
            // Throws InvalidHostAppException before any menu entry is added when the host's
            // application GUID differs from this fixed value.
            if (Brivelin.CyCore.Application.AppGuid != new Guid("{E74F4F84-EFA6-46A8-91CD-9DE3ED514807}"))
            {
				throw new InvalidHostAppException();
            }
            PlugInMenuEntry menuEntry = new PlugInMenuEntry(this, ResourceHelper.GetString("strMenuEntryName"), MenuCategories.Model, SubMenuCategories.ItemList, new MenuEntryEventHandler(ShowReportDialog));
            plugInHost.MenuAddEntry(menuEntry);
        }

        public void Dispose()
        {
        }

        public string Description { get; private set; }

        public string Author { get; private set; }

        public string Name { get; private set; }

        public string Version { get; private set; }
        #endregion
        #region EventHandling

        private void ShowReportDialog(IView view, string menuItem)
        {
            // ObjectFinder compares types by equality, so only objects whose runtime type is
            // exactly BaseWindowConstruction are found.
            TypeList typeList = new TypeList(1);
            typeList.Add(typeof(BaseWindowConstruction));
            ObjectFinder elementSearch = new ObjectFinder(typeList, view.Document);
            WindowListReportData data = new WindowListReportData();
            data.PrintDoc = true;
            // While the dialog is open, the list holds one entry with a blank 900×900 bitmap, a
            // 1×1 size and empty materials. It is replaced only when the user confirms.
            data.WindowList = new List<OutputWindows>();

            OutputWindows window = new OutputWindows();
            window.Picture = new Bitmap(900, 900);
            window.Height = 1;
            window.Width = 1;
            window.Materials = String.Empty;
            data.WindowList.Add(window);

            WindowListReportWriter writer = new WindowListReportWriter(data);
            if (data.ShowDialog() == DialogResult.OK)
            {
                // The search runs after the dialog closes, so it uses the scope the user just
                // picked. OfType drops any match that is not a BaseWindowConstruction.
                data.WindowList =
                    CreateSketch(elementSearch.GetObjectList(data.SearchOptions).OfType<BaseWindowConstruction>().ToList());
                // A new writer is built because the writer's constructor takes WindowList when it
                // is created, and the list was just replaced.
                new WindowListReportWriter(data).Write();
            }
        }

        private static List<OutputWindows>  CreateSketch(List<BaseWindowConstruction> items)
        {
            List<OutputWindows> windowList = new List<OutputWindows>();
            // The form is never shown. It only holds the sketch control, which is rendered with
            // DrawToBitmap.
            Form form = new Form();
            form.Size = new Size(1000, 1000);
            SketchConstruction sketchWindow = new SketchConstruction();
            sketchWindow.Size = new Size(900, 900);
            sketchWindow.DecimalPlaces = 2;
            form.Controls.Add(sketchWindow);

            foreach (BaseWindowConstruction item in items)
            {
                // The sketch is cleared for each window so the image shows nothing from the
                // previous one.
                sketchWindow.Clear(true);
                WindowConstructionProperties props = new WindowConstructionProperties(item.WindowProps);
                // The last ParameterRaster argument is 0.4 when the construction already has
                // parameters, otherwise 0.2.
                double naviLength = props.Construction.Parameters.Count > 0 ? 0.4 : 0.2;
                RasterNode rasterNode0 = new RasterNode((props.Construction.Casements.First()).NodeLeftBottom);
                RasterNode rasterNode1 = new RasterNode((props.Construction.Casements.Last()).NodeRightTop);
                // This parameter runs horizontally at Y 0, from the first casement's left-bottom X
                // to the last casement's right-top X. The next one runs vertically at that right
                // X, from 0 up to the top Y.
                ParameterRaster parameter0 = new ParameterRaster(props.Construction, "Breite", rasterNode0.NodeX, 0, rasterNode1.NodeX, 0, 0, naviLength);
                props.Construction.Parameters.Add(parameter0);
                ParameterRaster parameter1 = new ParameterRaster(props.Construction, "Höhe", rasterNode1.NodeX, 0, rasterNode1.NodeX, rasterNode1.NodeY, 0, naviLength);
                props.Construction.Parameters.Add(parameter1);
                sketchWindow.ConstructionProps = props;
                OutputWindows window = new OutputWindows();
                window.Picture = new Bitmap(900, 900, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                window.Height = sketchWindow.ConstructionProps.Height;
                window.Width = sketchWindow.ConstructionProps.Width;
                window.FirstGuid = item.ObjectGuid;
                window.Description = item.ItemDescription;
                foreach (var material in item.WindowProps.WindowMaterials)
                {
                    // Each name is added with a trailing separator, which is cut off after the
                    // loop. For materials A and B the text becomes "A, ", then "A, B, ", and
                    // finally "A, B". A null starting value joins as empty.
                    window.Materials = window.Materials + material.VisuMaterial.Name + ", ";
                }
                if (!String.IsNullOrEmpty(window.Materials))
                {
                    window.Materials = window.Materials.Remove(window.Materials.Length-2);
                }
                window.Quantity = 1;

                sketchWindow.DrawToBitmap(window.Picture, sketchWindow.ClientRectangle);
                windowList.Add(window);
            }

            List<OutputWindows> returnList = new List<OutputWindows>();

            // Grouping keeps the order in which windows were first seen. When a window's image
            // matches a kept entry, that entry's Quantity goes up and the window's GUID is added
            // to EqualWindows. For example, three identical images give one entry with Quantity 3
            // and two GUIDs. The bitmaps of merged or copied windows are disposed, so only the
            // kept copies hold images.
            foreach (var window in windowList)
            {
                OutputWindows existWindow =
                    returnList.FirstOrDefault(x => PicturesAreEqual(window.Picture, x.Picture));

                if (existWindow != null)
                {
                    existWindow.Quantity++;
                    existWindow.EqualWindows.Add(window.FirstGuid);
                    window.Picture.Dispose();
                }
                else
                {
                    OutputWindows copy = new OutputWindows(window);
                    returnList.Add(copy);
                    if (!ReferenceEquals(copy.Picture, window.Picture))
                    {
                        window.Picture.Dispose();
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// Compares two locked pixel buffers byte by byte and returns false at the first byte that
        /// differs. It requires b2 to be at least as large as b1, and it takes the row width in
        /// bytes from b1's pixel format.
        /// </summary>
        static unsafe bool PicturesAreEqual(Bitmap b1, Bitmap b2)
        {
            bool retval = true;
            Rectangle r = new Rectangle(0, 0, b1.Width, b1.Height);

            System.Drawing.Imaging.BitmapData bData1 = b1.LockBits(r, System.Drawing.Imaging.ImageLockMode.ReadOnly, b1.PixelFormat);
            System.Drawing.Imaging.BitmapData bData2 = b2.LockBits(r, System.Drawing.Imaging.ImageLockMode.ReadOnly, b2.PixelFormat);

            byte* scan0_1 = (byte*)bData1.Scan0.ToPointer();
            byte* scan0_2 = (byte*)bData2.Scan0.ToPointer();

            // For the 900-pixel-wide 32-bit sketches this gives 900 × (32 / 8) = 3600 bytes per
            // row.
            int dataWidth = r.Width * (Image.GetPixelFormatSize(b1.PixelFormat) / 8);

            for (int i = 0; retval && i < r.Height; i++)
            {
                for (int j = 0; j < dataWidth; j++)
                {
                    if (*scan0_1 != *scan0_2)
                    {
                        retval = false;
                        break;
                    }

                    scan0_1++;
                    scan0_2++;
                }

                // Stride can be larger than the pixel bytes in a row because of padding, so both
                // pointers skip the padding to reach the start of the next row.
                scan0_1 += bData1.Stride - dataWidth;
                scan0_2 += bData2.Stride - dataWidth;
            }

            b1.UnlockBits(bData1);
            b2.UnlockBits(bData2);

            return retval;
        }
        #endregion
    }
}
