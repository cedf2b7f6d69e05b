using Brivelin.CyCore;
using System;

namespace Brivelin.PlugIns.DxfExport
{
   /// <summary>
   /// Represents an AutoCAD file type together with its display text.
   /// </summary>
   public class AcadFileTypeItem
   {
      #region constructors and destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="AcadFileTypeItem"/> class.
      /// </summary>
      public AcadFileTypeItem()
      {
         // With no type given, the item reports AcUnknown and a fixed text that does not come from
         // the resources.
         _fileType = AcadFileType.AcUnknown;
         _value = "Unknown type.";
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="AcadFileTypeItem"/> class.
      /// </summary>
      /// <param name="type">The type.</param>
      public AcadFileTypeItem(AcadFileType type)
      {
         // Only the plain DXF and DWG types get a resource text. Template types, AcUnknown and any
         // other value fall to the default and show "Not supported!".
         _fileType = type;
         switch (_fileType)
         {
            case AcadFileType.AcR09_dxf: _value = ResourceHelper.GetString("AcR09dxf"); break;
            case AcadFileType.AcR10_dxf: _value = ResourceHelper.GetString("AcR10dxf"); break;
            case AcadFileType.AcR12_dxf: _value = ResourceHelper.GetString("AcR12dxf"); break;
            case AcadFileType.AcR13_dxf: _value = ResourceHelper.GetString("AcR13dxf"); break;
            case AcadFileType.AcR14_dxf: _value = ResourceHelper.GetString("AcR14dxf"); break;
            case AcadFileType.Ac2000_dxf: _value = ResourceHelper.GetString("Ac2000dxf"); break;
            case AcadFileType.Ac2004_dxf: _value = ResourceHelper.GetString("Ac2004dxf"); break;
            case AcadFileType.Ac2007_dxf: _value = ResourceHelper.GetString("Ac2007dxf"); break;
            case AcadFileType.Ac2010_dxf: _value = ResourceHelper.GetString("Ac2010dxf"); break;
            case AcadFileType.Ac2013_dxf: _value = ResourceHelper.GetString("Ac2013dxf"); break;
            case AcadFileType.Ac2018_dxf: _value = ResourceHelper.GetString("Ac2018dxf"); break;
            case AcadFileType.AcR12_dwg: _value = ResourceHelper.GetString("AcR12dwg"); break;
            case AcadFileType.AcR13_dwg: _value = ResourceHelper.GetString("AcR13dwg"); break;
            case AcadFileType.AcR14_dwg: _value = ResourceHelper.GetString("AcR14dwg"); break;
            case AcadFileType.Ac2000_dwg: _value = ResourceHelper.GetString("Ac2000dwg"); break;
            case AcadFileType.Ac2004_dwg: _value = ResourceHelper.GetString("Ac2004dwg"); break;
            case AcadFileType.Ac2007_dwg: _value = ResourceHelper.GetString("Ac2007dwg"); break;
            case AcadFileType.Ac2010_dwg: _value = ResourceHelper.GetString("Ac2010dwg"); break;
            case AcadFileType.Ac2013_dwg: _value = ResourceHelper.GetString("Ac2013dwg"); break;
            case AcadFileType.Ac2018_dwg: _value = ResourceHelper.GetString("Ac2018dwg"); break;
            default:
               _value = "Not supported!";
               break;
         }
      }

      #endregion

      #region public properties

      /// <summary>
      /// Gets the AutoCAD file type.
      /// </summary>
      /// <value>
      /// The file type.
      /// </value>
      public AcadFileType FileType
      {
         get { return _fileType; }
      }
      /// <summary>
      /// Gets the text.
      /// </summary>
      /// <value>
      /// The text.
      /// </value>
      public string Text
      {
         get { return _value; }
      }
      /// <summary>
      /// Gets or sets the tag.
      /// </summary>
      /// <value>
      /// The tag.
      /// </value>
      public object Tag
      {
         // Free slot for the caller. This class never reads it.
         get { return _tag; }
         set { _tag = value; }
      }

      #endregion

      #region Object overrides

      /// <summary>
      /// Returns a <see cref="System.String"/> that represents this instance.
      /// </summary>
      /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
      public override string ToString()
      {
         // Returning Text lets list controls show the display name when they call ToString.
         return Text;
      }

      #endregion

      #region private fields

      private readonly AcadFileType _fileType;
      private readonly string _value;
      private object _tag;

      #endregion
   }
}
