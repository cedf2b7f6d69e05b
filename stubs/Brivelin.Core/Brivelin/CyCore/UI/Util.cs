// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyCore.UI
{
    /// <summary>Helpers of the user interface.</summary>
    public static class Util
    {
        /// <summary>The first file of a drag and drop, or null when no file is dragged.</summary>
        public static string GetDragDropFileName(IDataObject data)
        {
            var files = data != null && data.GetDataPresent(DataFormats.FileDrop) ? data.GetData(DataFormats.FileDrop) as string[] : null;
            return files != null && files.Length > 0 ? files[0] : null;
        }
    }
}
