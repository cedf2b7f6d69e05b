#region using

using System;
using System.Data;
using System.Runtime.Serialization;
using Brivelin.CyAEC.General;
using Brivelin.CyAEC.Contexts;
using Brivelin.CyCore.Export;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;

#endregion

namespace Brivelin.PlugIns.SolarPlants.PartsList
{
	/// <summary>
	/// Mounting options for the plant types.
	/// </summary>
	[ClassVersion(1)]
    [Serializable]
	public sealed class MountingArticle : PlantBaseArticle
    {
		/// <summary>
		/// The mounting system
		/// </summary>
		private string mountingSystem;

        /// <summary>
        /// This is the only MountingArticle value that is serialized. mountingSystem is copied by
        /// Clone but lost on save and load.
        /// </summary>
        private double width2;
		/// <summary>
		/// The class version
		/// </summary>
		private const int ClassVersion = 1;


		/// <summary>
		/// Initializes a new instance of the <see cref="MountingArticle"/> class.
		/// </summary>
		/// <param name="dataRow">The data.</param>
		public MountingArticle(DataRow dataRow)
			: base(dataRow)
		{}

        /// <summary>
        /// Initializes a new instance of the <see cref="MountingArticle"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public MountingArticle(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            try
            {
                // Older streams have no Width2 key, so the field keeps its default of 0.
                this.width2 = info.GetDouble("Width2");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source">The source.</param>
        public MountingArticle(MountingArticle source)
            : base(source)
        {
            this.mountingSystem = source.mountingSystem;
            this.width2 = source.width2;
        }

        /// <summary>
        /// Gets or sets the mounting system.
        /// </summary>
        /// <value>
        /// The mounting system.
        /// </value>
        public string MountingSystem
        {
            get { return this.mountingSystem; }
            set { this.mountingSystem = value; }
        }

        public double Width2
        {
            get
            {
                return width2;
            }

            set
            {
                width2 = value;
            }
        }
        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext" />) for this serialization.</param>
        /// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission.</exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {

            // The key is "Width2" with a capital W and must match the deserialization constructor.
            info.AddValue("Width2", width2);
            base.GetObjectData(info, context);
        }

        public override object Clone()
        {
            return new MountingArticle(this);
        }

    }
}
