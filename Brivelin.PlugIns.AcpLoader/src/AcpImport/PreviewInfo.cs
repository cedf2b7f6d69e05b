/*
 * Extends the library's preview info with a second, 3D image and gives every instance the
 * localized default description text; that image is disposed together with the base resources.
 */
using System.Drawing;
using Brivelin.PlugIns.AcpLoader;

namespace AcpImport
{
    internal class PreviewInfo : Brivelin.CyUtil.IO.PreviewInfo
    {
        private readonly Image image3D;
        private bool disposed;

        #region Public properties

        public Image Image3D
        {
            get
            {
                return image3D;
            }
        }

        #endregion

        #region Constructors

        public PreviewInfo(string name, Image image2D, Image image3D)
            : base(name, ResourceHelper.GetString("strAcpDefaultDescription"), image2D)
        {
            this.image3D = image3D;
        }

        #endregion

        /// <summary>
        /// The disposed flag keeps image3D from being disposed twice; the finally block passes on
        /// to the base on every call, even if disposing the image throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!disposed)
                {
                    if (disposing)
                    {
                        if (image3D != null)
                        {
                            image3D.Dispose();
                        }
                    }
                    disposed = true;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
