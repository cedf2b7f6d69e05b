#region using

using System;
using System.Data;
using System.Runtime.Serialization;

using Brivelin.CyCore.Export;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyUtil.Collections;

#endregion

namespace Brivelin.PlugIns.SolarPlants.PartsList
{
	/// <summary>
	/// Base article for the parts of the plant types.
	/// </summary>
	[ClassVersion(5)]
    [Serializable]
	public class PlantBaseArticle : BaseArticle, ISerializable, ICloneable
	{
        #region Fields (1)

        /// <summary>
        /// The file name
        /// </summary>
        private string objectFile;
        /// <summary>
        /// Copied by the copy constructor but never serialized, so it reads 0 after
        /// deserialization.
        /// </summary>
        private int componentCount;
	    private string imageName;
        /// <summary>
        /// The unit the article is counted in.
        /// </summary>
        private UnitType unitType;
        private const int ClassVersion = 5;

		#endregion Fields 

        /// <summary>
        /// Gets or sets the unit the article is counted in.
        /// </summary>
        public UnitType UnitType
        {
            get { return unitType; }
            set { unitType = value; }
        }

		#region Constructors (2)


		/// <summary>
		/// Initializes a new instance of the <see cref="PlantBaseArticle"/> class.
		/// </summary>
		/// <param name="data">The dataRow.</param>
		internal PlantBaseArticle(DataRow data)
		{
			this.paths = new BaseList<string>();
			// Only non-empty path columns are kept, in column order, so the list holds 0 to 4
			// entries with no gaps.
			if (data[(int)PlantBaseArticleColText.Path1].ToString() != string.Empty)
			{
				this.paths.Add(data[(int)PlantBaseArticleColText.Path1].ToString());
			}

			if (data[(int)PlantBaseArticleColText.Path2].ToString() != string.Empty)
			{
				this.paths.Add(data[(int)PlantBaseArticleColText.Path2].ToString());
			}

			if (data[(int)PlantBaseArticleColText.Path3].ToString() != string.Empty)
			{
				this.paths.Add(data[(int)PlantBaseArticleColText.Path3].ToString());
			}

			if (data[(int)PlantBaseArticleColText.Path4].ToString() != string.Empty)
			{
				this.paths.Add(data[(int)PlantBaseArticleColText.Path4].ToString());
			}

			articleName = data[(int)PlantBaseArticleColText.ArticleName].ToString();
		    articleNumber = data[(int)PlantBaseArticleColText.ArticleNumber].ToString();
			description = data[(int)PlantBaseArticleColText.Description].ToString();
			// An unparsable or empty amount defaults to 1.0, so each article counts as at least
			// one unit.
			if (!double.TryParse(data[(int)PlantBaseArticleColText.UnitAmount].ToString(), out unitAmount))
			{
				unitAmount = 1.0;
			}

            try
            {
                // Enum.TryParse does not throw on bad text; it leaves the default enum value. The
                // catch only guards against indexing failures.
                Enum.TryParse(data[(int)PlantBaseArticleColText.UnitText].ToString(), out unitType);
            }
            catch (Exception)
            {
                UnitType = UnitType.Quantity;
            }

            // Unparsable dimensions become 0 through TryParse.
            double.TryParse(data[(int)PlantBaseArticleColText.Depth].ToString(), out depth);
			double.TryParse(data[(int)PlantBaseArticleColText.Length].ToString(), out length);
			double.TryParse(data[(int)PlantBaseArticleColText.Height].ToString(), out height);
		}

        /// <summary>
		/// Initializes a new instance of the <see cref="PlantBaseArticle"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
        internal PlantBaseArticle(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Older files may lack these keys. GetString then throws, and both fields remain null;
            // if sceneObject is missing, imageName is not read either.
            try
            {
                this.objectFile = info.GetString("sceneObject");
                this.imageName = info.GetString("imageName");
            }
            catch(Exception)
            {
                // nothing, kept for compatibility
            }
        }


        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source">The source.</param>
        internal PlantBaseArticle(PlantBaseArticle source)
            : base(source)
        {
            this.objectFile = source.objectFile;
            this.componentCount = source.componentCount;
            this.imageName = source.imageName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlantBaseArticle"/> class.
        /// </summary>
        protected PlantBaseArticle()
		{
		}

		#endregion Constructors

		#region Properties (2)

		/// <summary>
		/// Gets or sets the object file.
		/// </summary>
		/// <value>The object file.</value>
		public string SceneObject
		{
		    get { return this.objectFile; }
		    set { this.objectFile = value; }
		}

	    public string ImageName
	    {
	        get { return this.imageName; }
	        set { this.imageName = value; }
	    }

	    #endregion Properties

        #region Methods (2)
        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        /// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission.</exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// These key names must match the ones the deserialization constructor reads.
			info.AddValue("imageName", this.imageName);
			info.AddValue("sceneObject", this.objectFile);
		}

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            return new PlantBaseArticle(this);
        }

		#endregion Methods
	}
}
