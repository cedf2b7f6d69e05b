/*
 * Holds the four DXF export settings and moves them between copies, serialized form and the stored
 * dialog defaults. The copy constructor and Clone both go through CopyValuesTo. Serialization and
 * the defaults use the same keys: ExportColors, ScaleLineType, ScaleNormal and ScaleSmall. When
 * ReadDefaults finds no stored value, the field keeps its default.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;

namespace Brivelin.PlugIns.DxfExport
{
   /// <summary>
   /// The options of a DXF export: whether colours are written, and the scales of line types and
   /// hatch patterns.
   /// </summary>
   [Serializable]
   public class ExportOptions : CyDialogData, ICyDialogDefaultsProvider
   {
      #region constructors and destructors

      public ExportOptions()
      {
      }

      /// <summary>
      /// Throws when source is null; otherwise the four values are copied through CopyValuesTo.
      /// </summary>
      public ExportOptions(ExportOptions source)
         : base(source)
      {
         if (source == null)
            throw new BaseArgumentNullException("source");
         source.CopyValuesTo(this);
      }

      /// <summary>
      /// Reads the four values under the keys that GetObjectData writes.
      /// </summary>
      protected ExportOptions(SerializationInfo info, StreamingContext context)
      {
         _exportColors = info.GetBoolean("ExportColors");
         _scaleLineType = info.GetDouble("ScaleLineType");
         _scaleNormal = info.GetDouble("ScaleNormal");
         _scaleSmall = info.GetDouble("ScaleSmall");
      }

      #endregion

      #region public properties

      /// <summary>
      /// Gets or sets a value indicating whether the colours of the objects are written.
      /// </summary>
      public bool ExportColors
      {
         get { return _exportColors; }
         set { _exportColors = value; }
      }
      /// <summary>
      /// Gets or sets the scale of the line types.
      /// </summary>
      public double ScaleLineType
      {
         get { return _scaleLineType; }
         set { _scaleLineType = value; }
      }
      /// <summary>
      /// Gets or sets the scale of the normal hatch patterns.
      /// </summary>
      public double ScaleNormal
      {
         get { return _scaleNormal; }
         set { _scaleNormal = value; }
      }
      /// <summary>
      /// Gets or sets the scale of the fine hatch patterns.
      /// </summary>
      public double ScaleSmall
      {
         get { return _scaleSmall; }
         set { _scaleSmall = value; }
      }

      #endregion

      #region CyDialogData members

      /// <summary>
      /// Copies the four export values into destination. A null destination throws, copying onto
      /// itself does nothing, and a destination that is not ExportOptions throws
      /// BaseArgumentException.
      /// </summary>
      public override void CopyValuesTo(CyDialogData destination)
      {
         if (destination == null)
            throw new BaseArgumentNullException("destination");
         if (destination == this)
            return;

         ExportOptions target = destination as ExportOptions;
         if (target == null)
            throw new BaseArgumentException("Parameter has not type 'ExportOptions'.", "destination");

         target._exportColors = _exportColors;
         target._scaleLineType = _scaleLineType;
         target._scaleNormal = _scaleNormal;
         target._scaleSmall = _scaleSmall;
      }

      /// <summary>
      /// Returns a separate copy built by the copy constructor.
      /// </summary>
      public override object Clone()
      {
         return new ExportOptions(this);
      }

      public override void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         base.GetObjectData(info, context);
         info.AddValue("ExportColors", _exportColors);
         info.AddValue("ScaleLineType", _scaleLineType);
         info.AddValue("ScaleNormal", _scaleNormal);
         info.AddValue("ScaleSmall", _scaleSmall);
      }

      #endregion

      #region ICyDialogDefaultsProvider members

      /// <summary>
      /// Loads stored defaults into the fields. Each option overwrites its field only when present
      /// and non-null, so with an empty category ScaleSmall stays 0.5. Returns false only when
      /// there is no category.
      /// </summary>
      public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
      {
         CyConfigCategory category = eventArgs.ConfigCategory;
         if (category == null)
            return false;

         CyConfigOption opt = category.Options["ExportColors"];
         // The unboxing cast requires the stored value to have exactly the field's type; any other
         // type throws InvalidCastException.
         if (opt != null && opt.Value != null)
            _exportColors = (bool) opt.Value;
         opt = category.Options["ScaleLineType"];
         if (opt != null && opt.Value != null)
            _scaleLineType = (double) opt.Value;
         opt = category.Options["ScaleNormal"];
         if (opt != null && opt.Value != null)
            _scaleNormal = (double) opt.Value;
         opt = category.Options["ScaleSmall"];
         if (opt != null && opt.Value != null)
            _scaleSmall = (double) opt.Value;

         return true;
      }

      /// <summary>
      /// Stores all four values under the keys ReadDefaults reads, so writing and then reading
      /// gives back the same settings. Returns false only when there is no category.
      /// </summary>
      public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
      {
         CyConfigCategory category = eventArgs.ConfigCategory;
         if (category == null)
            return false;

         category.Options["ExportColors", true].Value = _exportColors;
         category.Options["ScaleLineType", true].Value = _scaleLineType;
         category.Options["ScaleNormal", true].Value = _scaleNormal;
         category.Options["ScaleSmall", true].Value = _scaleSmall;

         return true;
      }

      #endregion

      #region private fields

      /// <summary>
      /// Defaults used until other values are read or copied in: colours exported, line-type and
      /// normal hatch scale 1.0, fine hatch scale 0.5.
      /// </summary>
      private bool _exportColors = true;
      private double _scaleLineType = 1.0;
      private double _scaleNormal = 1.0;
      private double _scaleSmall = 0.5;

      #endregion
   }
}
