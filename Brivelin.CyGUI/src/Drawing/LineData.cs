using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Resources;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;

namespace Brivelin.CyGUI.Drawing
{
	/// <summary>
	/// Contains line data for pattern.
	/// </summary>
	[Serializable]
	public class LineData:
		ICopyable<LineData>,
		ICloneable,
		ISerializable
	{
		#region Constructors

		/// <summary>
		/// Creates a new <see cref="LineData"/> instance.
		/// </summary>
		public LineData(CyConfigCategory cat, bool isPreDefined)
		{
			// Missing keys fall back to a 1,1 pattern, no fixed length, IsDefault true and a fresh
			// Guid, so a category without "LineGuid" gets a new identity on every load until it is
			// written back.
			this.isPredefined = isPreDefined;
			this.name = cat.GetValue<string>("Name", Strings.strUserLine);
			// Configuration stores the pattern as integers; it is widened to floats here and
			// truncated back to integers in Write.
			int[] userLinePattern = cat.GetValue<int[]>("Pattern", new[] { 1, 1 });
			this.userLinePattern = new float[userLinePattern.Length];
			Array.Copy(userLinePattern, this.userLinePattern, userLinePattern.Length);
			this.userFixedLinePattern = cat.GetValue<double[]>("FixedPattern", new double[] { 1, 1 });
			this.fixedLength = cat.GetValue<bool>("FixedLength", false);
			this.isDefault = cat.GetValue<bool>("IsDefault", true);
			this.lineGuid = cat.GetValue<Guid>("LineGuid", Guid.NewGuid());
		}

		/// <summary>
		/// Creates a new <see cref="LineData"/> instance.
		/// </summary>
		public LineData()
		{
			// Only the Guid is set; the other fields keep their initializers: empty name, null
			// patterns, IsDefault true.
			this.lineGuid = Guid.NewGuid();
		}

		/// <summary>
		/// Creates a new <see cref="LineData"/> instance.
		/// </summary>
		public LineData(LineData source)
		{
			// A null source throws NullReferenceException here, because the call is made on the
			// source itself.
			source.CopyValuesTo(this);
		}

		#endregion

		#region Protected Constructors

		/// <summary>
		/// Creates a new <see cref="LineData"/> instance by deserializing it.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		protected LineData(
			SerializationInfo info,
			StreamingContext context)
		{
			// Fields are read in this order, so a failure leaves every later field at its
			// initializer value. IsDefault is never read and stays true.
			try
			{
				this.name = info.GetString("name");
				this.userLinePattern = info.GetValue("userLinePattern", typeof(float[])) as float[];
				this.isPredefined = info.GetBoolean("isPreDefined");
				this.userFixedLinePattern = info.GetValue("userFixedLinePattern", typeof(double[])) as double[];
				this.fixedLength = info.GetBoolean("fixedLength");
				this.lineGuid = (Guid)info.GetValue("lineGuid", typeof(Guid));
			}
			catch (Exception)
			{
			}
		}

		#endregion

		/// <summary>
		/// Gets or sets the pattern (segmented line) for this line definition.
		/// </summary>
		public float[] UserLinePattern
		{
			get
			{
				return this.userLinePattern;
			}
			set
			{
				this.userLinePattern = value;
			}
		}

		/// <summary>
		/// Gets or sets the pattern if the pattern is of fixed size.
		/// </summary>
		public double[] UserFixedLinePattern
		{
			get
			{
				return this.userFixedLinePattern;
			}
			set
			{
				this.userFixedLinePattern = value;
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		/// <summary>
		/// Created once on first access and then shared, so changes made through it are seen by
		/// every caller.
		/// </summary>
		public static LineData Default
		{
			get
			{
				if (defaultData == null) {
					defaultData = new LineData();
				}
				return defaultData;
			}
		}

		/// <summary>
		/// Default line pen-width.
		/// </summary>
		public static float DefaultPenWidth = 0.25F;

		/// <summary>
		/// Gets or sets a value indicating whether it is predefined data.
		/// </summary>
		public bool IsPreDefined
		{
			get
			{
				return this.isPredefined;
			}
			set
			{
				this.isPredefined = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the line is fixed length.
		/// </summary>
		public bool FixedLength
		{
			get
			{
				return this.fixedLength;
			}
			set
			{
				this.fixedLength = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the line is default.
		/// </summary>
		public bool IsDefault
		{
			get
			{
				return this.isDefault;
			}
			set
			{
				this.isDefault = value;
			}
		}

		public Guid LineGuid
		{
			get
			{
				return this.lineGuid;
			}
			set
			{
				this.lineGuid = value;
			}
		}

		/// <summary>
		/// Writes data to the the specified <see cref="CyConfigCategory"/>.
		/// </summary>
		public void Write(
			CyConfigCategory category)
		{
			// Finds the first free "LayoutN" name. With Layout0 and Layout1 present, count ends at
			// 2 and Layout2 is added. Each call appends a new category and never replaces an
			// existing one.
			int count = 0;
			while (category.Categories.FindCategory("Layout" + count) != null) {
				++count;
			}
			CyConfigCategory lineCategory = new CyConfigCategory("Layout" + count);

			CyConfigOption optionName = new CyConfigOption();
			optionName.ItemName = "Name";
			optionName.Value = this.name;
			lineCategory.Options.Add(optionName);

			if (this.userLinePattern != null) {
				optionName = new CyConfigOption();
				optionName.ItemName = "Pattern";
				optionName.ValueType = CyConfigValueType.ArrayInteger;

				// The cast truncates toward zero: 2.7 is stored as 2 and 0.5 as 0, so fractional
				// patterns do not survive a save and reload.
				int[] convertedPattern = new int[this.userLinePattern.Length];
				for (int i = 0; i < this.userLinePattern.Length; ++i) {
					convertedPattern[i] = (int)this.userLinePattern[i];
				}
				optionName.Value = convertedPattern;
				lineCategory.Options.Add(optionName);
			}

			if (this.userFixedLinePattern != null) {
				optionName = new CyConfigOption();
				optionName.ItemName = "FixedPattern";
				optionName.Value = this.userFixedLinePattern;
				lineCategory.Options.Add(optionName);
			}

			optionName = new CyConfigOption();
			optionName.ItemName = "FixedLength";
			optionName.Value = this.fixedLength;
			lineCategory.Options.Add(optionName);

			optionName = new CyConfigOption();
			optionName.ItemName = "IsDefault";
			optionName.Value = this.isDefault;
			lineCategory.Options.Add(optionName);

			optionName = new CyConfigOption();
			optionName.ItemName = "LineGuid";
			// An empty Guid is replaced before saving, so Write also changes this instance.
			if (this.lineGuid == Guid.Empty) {
				this.lineGuid = Guid.NewGuid();
			}
			optionName.Value = this.lineGuid;
			lineCategory.Options.Add(optionName);

			category.Categories.Add(lineCategory);
		}

		/// <summary>
		/// Gets the real pattern.
		/// </summary>
		public float[] GetRealPattern(
			float penWidth)
		{
			// Every branch returns the stored array itself, not a copy, so a caller that edits it
			// edits this line.
			if (!this.fixedLength) {
				return this.userLinePattern;
			}

			if (penWidth == 0F) {
				return this.userLinePattern;
			}

			return this.UserLinePattern;
		}

		/// <summary>
		/// Copies the data of this object to the passed destination.
		/// </summary>
		/// <param name="destination">The destination the data gets written to.</param>
		public void CopyValuesTo(
			LineData destination)
		{
			if (destination == null)
				throw new BaseArgumentNullException("destination");

			// Returns early so the copy never reads from the arrays it is writing to.
			if (destination == this)
				return; // Copying to ourselves is not necessary!

			this.CopyValuesInternal(destination);
		}/*CopyValuesTo*/

		/// <summary>
		/// Copies the data of the passed source to this object.
		/// </summary>
		/// <param name="source">The source holding the data to copy.</param>
		public void CopyValuesFrom(
			LineData source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");

			if (source == this)
				return; // Copying from ourselves is not necessary!

			source.CopyValuesTo(this);
		}/*CopyValuesFrom*/

		/// <summary>
		/// Copies the data of this object into the passed destination.
		/// </summary>
		/// <param name="destination">The destination the data gets written to.</param>
		private void CopyValuesInternal(LineData destination)
		{
			// Arrays are deep-copied. When a source array is null, the destination keeps its own
			// array instead of being cleared.
			destination.Name = this.name;

			if (this.userLinePattern != null) {
				destination.UserLinePattern = new float[this.userLinePattern.Length];
				Array.Copy(this.userLinePattern, destination.userLinePattern, this.userLinePattern.Length);
			}

			if (this.userFixedLinePattern != null) {
				destination.userFixedLinePattern = new double[this.userFixedLinePattern.Length];
				Array.Copy(this.userFixedLinePattern, destination.userFixedLinePattern, this.userFixedLinePattern.Length);
			}

			destination.isPredefined = this.isPredefined;
			destination.fixedLength = this.fixedLength;

			destination.isDefault = this.isDefault;
			destination.lineGuid = this.lineGuid;
		}/*CopyValuesInternal*/

		/// <summary>
		/// Creates a clone of this object.
		/// </summary>
		public object Clone()
		{
			return new LineData(this);
		}

		/// <summary>
		/// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the <see cref="LineData"/>.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		public void GetObjectData(
			SerializationInfo info,
			StreamingContext context)
		{
			// IsDefault is not written, so a deserialized instance always reports true.
			info.AddValue("name", this.name);
			info.AddValue("isPreDefined", this.isPredefined);
			info.AddValue("userLinePattern", this.userLinePattern);
			info.AddValue("userFixedLinePattern", this.userFixedLinePattern);
			info.AddValue("fixedLength", this.fixedLength);
			info.AddValue("lineGuid", this.lineGuid);
		}

		private float[] userLinePattern;
		private static LineData defaultData;
		private string name = string.Empty;
		private bool isPredefined;
		private bool fixedLength;
		private bool isDefault = true;
		private double[] userFixedLinePattern;
		private Guid lineGuid;
	}
}
