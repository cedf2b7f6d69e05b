// Stand-in for the TeighaX DXF/DWG COM library: reads and writes ASCII DXF.
using System;
using System.Collections;
using System.Collections.Generic;

namespace TeighaX
{
  /// <summary>A block and its entities.</summary>
  public class AcadBlock : IAcadBlock
  {
    private readonly AcadDocument m_document;
    internal readonly List<AcadEntity> Entities = new List<AcadEntity>();
    private readonly double[] m_origin;

    internal AcadBlock(AcadDocument document, string name, double[] origin)
    {
      m_document = document;
      Name = name;
      m_origin = origin;
      ObjectID = document.NextHandle();
    }

    public string Name { get; private set; }

    public long ObjectID { get; private set; }

    public object Origin
    {
      get { return m_origin.Clone(); }
    }

    public int Count
    {
      get { return Entities.Count; }
    }

    internal bool IsLayout
    {
      get { return Name.StartsWith("*Model_Space", StringComparison.OrdinalIgnoreCase) || Name.StartsWith("*Paper_Space", StringComparison.OrdinalIgnoreCase); }
    }

    public IAcadLine AddLine(object startPoint, object endPoint)
    {
      AcadLine line = Add(new AcadLine(m_document));
      line.StartPoint = startPoint;
      line.EndPoint = endPoint;
      return line;
    }

    public IAcadPoint AddPoint(object point)
    {
      AcadPoint acadPoint = Add(new AcadPoint(m_document));
      acadPoint.Coordinates = point;
      return acadPoint;
    }

    public IAcadMText AddMText(object insertionPoint, double width, string text)
    {
      AcadMText mText = Add(new AcadMText(m_document));
      mText.InsertionPoint = insertionPoint;
      mText.Width = width;
      mText.TextString = text;
      return mText;
    }

    public IAcadPolyline AddPolyline(object verticesList)
    {
      AcadPolyline polyline = Add(new AcadPolyline(m_document));
      polyline.Coordinates = verticesList;
      return polyline;
    }

    /// <summary>
    /// patternType, associativity and hatchObjectType are ignored in this stub; the AutoCAD-style
    /// ActiveX API uses them to set the hatch's pattern type, whether it follows its boundaries,
    /// and whether it is a hatch or a gradient.
    /// </summary>
    public IAcadHatch AddHatch(int patternType, string patternName, bool associativity, object hatchObjectType)
    {
      return Add(new AcadHatch(m_document, patternName));
    }

    /// <summary>Inserts a block of the document; an unknown name throws, as in the library.</summary>
    public IAcadBlockReference InsertBlock(object insertionPoint, string name, double xScale, double yScale, double zScale, double rotation, object password)
    {
      if (m_document.Blocks.Item(name) == null)
        throw new ArgumentException("No block " + name, "name");
      AcadBlockReference reference = Add(new AcadBlockReference(m_document));
      reference.Name = name;
      reference.InsertionPoint = insertionPoint;
      reference.XScaleFactor = xScale;
      reference.YScaleFactor = yScale;
      reference.ZScaleFactor = zScale;
      reference.Rotation = rotation;
      return reference;
    }

    internal T Add<T>(T entity) where T : AcadEntity
    {
      Entities.Add(entity);
      return entity;
    }

    public IEnumerator GetEnumerator()
    {
      return Entities.GetEnumerator();
    }
  }
}
