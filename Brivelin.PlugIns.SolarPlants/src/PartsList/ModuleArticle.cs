#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;

using Brivelin.CyAEC.Contexts;
using Brivelin.CyCore.Export;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyUtil.Collections;

#endregion

namespace Brivelin.PlugIns.SolarPlants.PartsList
{
    /// <summary>
    /// Klasse für Module Artikel
    /// </summary>
    /// <seealso cref="Brivelin.CyCore.Export.BaseArticle" />
    /// <seealso cref="System.Runtime.Serialization.ISerializable" />
    /// <seealso cref="System.ICloneable" />
    [ClassVersion(1)]
    [Serializable]
    public class ModuleArticle : PlantBaseArticle
    {

        /// <summary>
        /// The object file
        /// </summary>
        private string objectFile;

        /// <summary>
        /// The mid clamps
        /// </summary>
        private readonly List<string> midClamps = new List<string>();

        /// <summary>
        /// The nominal power
        /// </summary>
        private double nominalPower;

        /// <summary>
        /// The end clamps
        /// </summary>
        private readonly List<string> endClamps = new List<string>();

        /// <summary>
        /// The maximum snow load.
        /// </summary>
        private double maxSnowLoad;

        /// <summary>
        /// The module efficiency.
        /// </summary>
        private double moduleEfficiency = 0.0;
        /// <summary>
        /// The class version
        /// </summary>
        private const int ClassVersion = 1;


        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleArticle"/> class.
		/// </summary>
		/// <param name="dataRow">The dataRow.</param>
        public ModuleArticle(DataRow dataRow)
            : base(dataRow)
        {
            try
            {
                try
                {
                    // An empty power cell leaves nominalPower at 0; unparsable text also results
                    // in 0.
                    if (!string.IsNullOrEmpty(dataRow[(int)ModuleArticleColText.NominalPower].ToString()))
                    {
                        double moduleWattage;
                        double.TryParse(dataRow[(int)ModuleArticleColText.NominalPower].ToString(),
                                        out moduleWattage);
                        this.nominalPower = moduleWattage;
                    }
                }
                catch (Exception exception)
                {
                    Logging.Log(this, exception + ": " + this.ArticleNumber);
                }

                var data = dataRow[(int)ModuleArticleColText.MidClampsText].ToString();
                if (!string.IsNullOrEmpty(data))
                {
                    // Clamp lists are stored in one cell separated by '|'. Empty segments, for
                    // example from "a||b", are kept as empty strings.
                    var split = data.Split('|');
                    foreach (var item in split)
                    {
                        this.midClamps.Add(item);
                    }
                }

                data = dataRow[(int)ModuleArticleColText.EndClampsText].ToString();
                if (!string.IsNullOrEmpty(data))
                {
                    var split = data.Split('|');
                    foreach (var item in split)
                    {
                        this.endClamps.Add(item);
                    }
                }

                // The image is looked up by article number, not by name.
                this.ImageName = this.ArticleNumber;

                GlobalConfig.AECPaths.GetDefaultPath();
                // The model file is resolved from the article name with spaces replaced by
                // underscores, under the default AEC path. Any failure here is swallowed and
                // leaves the path null.
                this.objectFile = System.IO.Path.Combine(@"Solar\Flat\Solar_vertikal", ArticleName.Replace(" ", "_") + ".cyg");
                this.objectFile = System.IO.Path.Combine(GlobalConfig.AECPaths.GetDefaultPath(), this.objectFile);
			}
            catch
            {
            }
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleArticle"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public ModuleArticle(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            try
            {
                // Each key is read in order inside one try. In an older stream, the first missing
                // key leaves it and every later field at its default.
                this.objectFile = info.GetString("objectFile");
                this.nominalPower = info.GetDouble("nominalPower");
                // These replace the readonly lists created by the field initializers. If a read
                // fails, the empty lists remain.
                this.midClamps = (List<string>)info.GetValue("midClamps", typeof(List<string>));
                this.endClamps = (List<string>)info.GetValue("endClamps", typeof(List<string>));
                this.maxSnowLoad = info.GetDouble("maxSnowLoad");
                this.moduleEfficiency = info.GetDouble("moduleEfficiency");
            }
            catch
            {
                // nothing, kept for compatibility
            }
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="source">The source.</param>
        public ModuleArticle(ModuleArticle source)
            : base(source)
        {
            this.objectFile = source.objectFile;
            this.nominalPower = source.nominalPower;
            this.maxSnowLoad = source.maxSnowLoad;
            this.moduleEfficiency = source.moduleEfficiency;
            // The lists are copied item by item, so the clone does not share its clamp lists with
            // the source.
            foreach (var item in source.midClamps)
            {
                this.midClamps.Add(item);
            }

            foreach (var item in source.endClamps)
            {
                this.endClamps.Add(item);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleArticle"/> class.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="peakPower">The peak power.</param>
        /// <param name="blue">if set to <c>true</c> then it is a blue scene object.</param>
        /// <param name="file">The file.</param>
        public ModuleArticle(double width, double height, double peakPower, bool blue, string file)
        {
            this.length = width;
            this.height = height;
            this.nominalPower = peakPower;

            // ArticleName and objectFile are not yet set in this constructor, so the path built
            // here depends only on base defaults.
            if (file == null)
            {
                //  blaue Module:
                if (blue)
                {
                    this.objectFile = System.IO.Path.Combine(@"Solar\Flat\Solar_vertikal", ArticleName.Replace(" ", "_") + ".cyg");
                }
                //  andere Module:
                else
                {
                    this.objectFile = System.IO.Path.Combine(@"Solar\Flat\Solar_vertikal", ArticleName.Replace(" ", "_") + ".cyg");
                    this.objectFile = System.IO.Path.Combine(GlobalConfig.AECPaths.GetDefaultPath(), this.objectFile);
                }
            }
            else
            {
                this.objectFile = file;
            }
        }

        /// <summary>
        /// Gets or sets the object file.
        /// </summary>
        /// <value>
        /// The object file.
        /// </value>
        public string ObjectFile
        {
            get { return this.objectFile; }
            set { this.objectFile = value; }
        }
        public List<string> MidClamps { get { return this.midClamps; } }
        public List<string> EndClamps { get { return this.endClamps; } }

        /// <summary>
        /// Gets or sets the nominal power.
        /// </summary>
        /// <value>
        /// The nominal power.
        /// </value>
        public double NominalPower
        {
            get { return this.nominalPower; }
            set { this.nominalPower = value; }
        }
        /// <summary>
        /// Gets or sets the maximum snow load
        /// </summary>
        /// <value>
        /// The maximum snow load.
        /// </value>
        public double MaxSnowLoad
        {
            get { return this.maxSnowLoad; }
            set { this.maxSnowLoad = value; }
        }
        /// <summary>
        /// Gets the module efficiency
        /// </summary>
        /// <value>
        /// The module efficiency.
        /// </value>
        public double ModuleEfficiency
        {
            get { return this.moduleEfficiency; }
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        /// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission.</exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These key names must match the deserialization constructor. The base data is written
            // after this class's own values.
            info.AddValue("objectFile", this.objectFile);
            info.AddValue("nominalPower", this.nominalPower);
            info.AddValue("midClamps", midClamps);
            info.AddValue("endClamps", endClamps);
            info.AddValue("maxSnowLoad", this.maxSnowLoad);
            info.AddValue("moduleEfficiency", this.moduleEfficiency);
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            return new ModuleArticle(this);
        }
    }
}
