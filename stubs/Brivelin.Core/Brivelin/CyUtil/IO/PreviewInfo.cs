// Stand-in for the program's missing core framework.

using System;
using System.Drawing;

namespace Brivelin.CyUtil.IO
{
    /// <summary>A file's name, description and preview image; owns the image.</summary>
    public class PreviewInfo : IDisposable
    {
        private readonly string name;
        private readonly string description;
        private readonly Image image;

        public PreviewInfo(string name, string description, Image image)
        {
            this.name = name;
            this.description = description;
            this.image = image;
        }

        public string Name { get { return name; } }

        public string Description { get { return description; } }

        public Image Image { get { return image; } }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && image != null)
            {
                image.Dispose();
            }
        }
    }
}
