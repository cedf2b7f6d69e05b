namespace Brivelin.PlugIns.SolarPlants.Export
{
    using System;
    using System.Drawing;
    /// <summary>
    /// Represents a view to export and its details.
    /// </summary>
    public class ViewExportInfo
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewExportInfo"/> class.
        /// </summary>
        /// <param name="guid">
        /// The unique identifier.
        /// </param>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="image">
        /// The image.
        /// </param>
        public ViewExportInfo(Guid guid, string name, Image image)
        {
            // The image is stored by reference, not copied.
            this.exportViewGuid = guid;
            this.exportViewName = name;
            this.exportViewImage = image;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewExportInfo"/> class.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        public ViewExportInfo(ViewExportInfo source)
        {
            // The copy shares the same Image instance with the source, so disposing it through one
            // object affects both.
            this.exportViewImage = source.exportViewImage;
            this.exportViewName = source.Name;
            this.exportViewGuid = source.Guid;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the image.
        /// </summary>
        public Image Image
        {
            get
            {
                return this.exportViewImage;
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.exportViewName;
            }
        }

        /// <summary>
        /// Gets the unique identifier.
        /// </summary>
        public Guid Guid
        {
            get
            {
                return this.exportViewGuid;
            }
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// The fields are readonly and set only in the constructors, so an instance never changes
        /// after creation.
        /// </summary>
        private readonly Guid exportViewGuid;

        private readonly string exportViewName;

        private readonly Image exportViewImage;
        #endregion
    }

}
