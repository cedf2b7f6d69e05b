/*
 * Turns a rotated or aligned linear dimension read through the Teigha COM interfaces into an
 * importable entity that draws as a dimension line plus a separate measurement text. The import
 * constructor sets shape defaults and lets InitDimLinear overwrite them from the dimension's DXF
 * group codes and properties. It then scales the three points and formats their distance as the
 * label. CreateV2DObject builds the line from the points and margin settings, and
 * CreateAdditionalV2DObject builds the text at m_pos along the p1→p2 direction.
 * UpdateWorldDimensions replaces the 0.1 placeholder text extents that CreateAdditionalV2DObject
 * passes on.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyUtil;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Measurement;
using Brivelin.CyCore;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.PlugIns.DxfImport.Entities
{
	[Serializable]
	public class AcadImportDimLine : AcadImportEntity, IMultiObjectEntity
	{
		#region private fields

		private bool m_isAligned;
		/// <summary>
		/// The two measured points, whose distance becomes the label. The references are readonly,
		/// so every change goes through CopyValuesFrom, Scale or Translate.
		/// </summary>
		private readonly Vector3 m_p1;
		private readonly Vector3 m_p2;
		/// <summary>
		/// Text position from group code 11, used as the anchor of the label object.
		/// </summary>
		private readonly Vector3 m_pos;
		private MarginStyle m_mStyle;
		private bool m_marginFilled;
		private double m_mLength;
		private double m_dimLineExtend;
		private double m_extLineExtend;
		private double m_extLineOffset;
		/// <summary>
		/// True when either extension line of the source dimension is suppressed; also the fallback
		/// when nothing else sets it.
		/// </summary>
		private bool m_extLineSuppressed;
		private LineProperties m_lineProps;
		private readonly TextData m_td;
		private readonly string m_text;
		private Font m_textFont;
		/// <summary>
		/// Text extents in world units, 0.1 until UpdateWorldDimensions measures the label.
		/// </summary>
		private double m_worldHeight;
		private double m_worldWidth;
		private bool m_disposed;

		#endregion

		#region constructors/destructors

		public AcadImportDimLine(TeighaX.IAcadEntity entity, Color color, double scaling) : base(entity)
		{
			// scaling applies to both coordinates and lengths. Lengths are scaled inside
			// InitDimLinear and points only after it returns, so the final geometry ends up
			// uniformly scaled.
			m_p1 = new Vector3();
			m_p2 = new Vector3();
			m_pos = new Vector3();
			m_mStyle = MarginStyle.LineSimple;
			m_marginFilled = false;
			m_mLength = 0.2;
			m_dimLineExtend = 0.1;
			m_extLineExtend = 0.1;
			m_extLineOffset = 0.2;
			m_lineProps = new LineProperties();
			m_lineProps.LineColor = color;
			m_extLineSuppressed = true;

			m_td = new TextData();
			m_td.HAlign = HAlignment.Center;
			m_td.VAlign = VAlignment.Bottom;
			m_td.Color = color;
			m_worldHeight = 0.1;
			m_worldWidth = 0.1;

			// A failure while reading the entity is logged and swallowed. The defaults above then
			// remain, together with whatever points had already been read, and construction
			// continues.
			try
			{
				InitDimLinear(entity, scaling);
			}
			catch(Exception e)
			{
				Logging.Log(this, e);
			}

			// scale coordinates with dimension scale factor
			m_p1.Scale(scaling, scaling, scaling);
			m_p2.Scale(scaling, scaling, scaling);
			m_pos.Scale(scaling, scaling, scaling);

			// The label is the distance after scaling, e.g. points (0,0,0) and (3,4,0) with
			// scaling 2 give 10.
			double distance = m_p1.GetDistanceTo(m_p2);
			try
			{
				// The distance is formatted with the unit at index 1 of the application's unit
				// settings. If the lookup or formatting throws, it falls back to two fixed
				// decimals, e.g. 10 → "10.00", using the current culture's separator.
				Unit unit = CyCore.Application.Settings.Unit.Units[1];

				m_text = unit.FormatValue(distance, false);
			}
			catch(Exception e)
			{
				Logging.Log(this, e);

				m_text = distance.ToString("f2");
			}
			// Font built from m_td, held by this instance and released in Dispose.
			m_textFont = m_td.CreateFont();
		}

		/// <summary>
		/// Deep copy: points, line properties and text data are cloned and a fresh font is created,
		/// so source and copy can be disposed independently.
		/// </summary>
		public AcadImportDimLine(AcadImportDimLine source) : base(source) 
		{
			m_p1 = (Vector3)source.m_p1.Clone();
			m_p2 = (Vector3)source.m_p2.Clone();
			m_pos = (Vector3)source.m_pos.Clone();
			m_mStyle = source.m_mStyle;
			m_marginFilled = source.m_marginFilled;
			m_mLength = source.m_mLength;
			m_dimLineExtend = source.m_dimLineExtend;
			m_extLineExtend = source.m_extLineExtend;
			m_extLineOffset = source.m_extLineOffset;
			m_extLineSuppressed = source.m_extLineSuppressed;
			m_lineProps = (LineProperties)source.m_lineProps.Clone();

			m_td = (TextData)source.m_td.Clone();
			m_text = source.m_text;
			m_textFont = m_td.CreateFont();
			m_worldHeight = source.m_worldHeight;
			m_worldWidth = source.m_worldWidth;
		}
	    
		/// <summary>
		/// Restores the entries written by GetObjectData. The font is not serialized and is rebuilt
		/// from the restored text data.
		/// </summary>
		protected AcadImportDimLine(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
			m_p1 = (Vector3)info.GetValue("p1", typeof(Vector3));
			m_p2 = (Vector3)info.GetValue("p2", typeof(Vector3));
			m_pos = (Vector3)info.GetValue("pos", typeof(Vector3));
			m_mStyle = (MarginStyle)info.GetValue("marginStyle", typeof(MarginStyle));
			m_marginFilled = info.GetBoolean("marginFilled");
			m_mLength = info.GetDouble("marginLength");
			m_dimLineExtend = info.GetDouble("dimLineExtend");
			m_extLineExtend = info.GetDouble("extLineExtend");
			m_extLineOffset = info.GetDouble("extLineOffset");
			m_lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
			m_td = (TextData)info.GetValue("textData", typeof(TextData));
			m_text = info.GetString("text");
			m_textFont = m_td.CreateFont();
			m_worldHeight = info.GetDouble("worldHeight");
			m_worldWidth = info.GetDouble("worldWidth");
			// A stream without the extLineSuppressed entry makes GetBoolean throw; the value then
			// falls back to true, as in the import constructor.
			try
			{
				m_extLineSuppressed = info.GetBoolean("extLineSuppressed");
			}
			catch(Exception)
			{
				m_extLineSuppressed = true;
			}
		}

		public override object Clone()
		{
			return new AcadImportDimLine(this);
		}
	    
		// dispose code according to dispose pattern in reharp:
		protected virtual void Dispose(bool disposing)
		{
			// Only the first call with disposing true releases the line properties and font. Every
			// call marks the instance disposed, so a call with disposing false means later calls
			// release nothing.
			if(!m_disposed)
			{
				if(disposing)
				{
					if(m_lineProps != null)
					{
						m_lineProps.Dispose();
						m_lineProps = null;
					}
					if(m_textFont != null)
					{
						m_textFont.Dispose();
						m_textFont = null;
					}
				}
			}
			m_disposed = true;
		}

		public void Dispose() 
		{
			Dispose(true);
		}
		#endregion

		#region AcadImportEntity members

		/// <summary>
		/// Keys must match those read by the deserialization constructor. The font and m_isAligned
		/// are not written.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			base.GetObjectData(info, context);
			info.AddValue("p1", m_p1);
			info.AddValue("p2", m_p2);
			info.AddValue("pos", m_pos);
			info.AddValue("marginStyle", m_mStyle);
			info.AddValue("marginFilled", m_marginFilled);
			info.AddValue("marginLength", m_mLength);
			info.AddValue("dimLineExtend", m_dimLineExtend);
			info.AddValue("extLineExtend", m_extLineExtend);
			info.AddValue("extLineOffset", m_extLineOffset);
			info.AddValue("extLineSuppressed", m_extLineSuppressed);
			info.AddValue("LineProps", m_lineProps);
			info.AddValue("textData", m_td);
			info.AddValue("text", m_text);
			info.AddValue("worldHeight", m_worldHeight);
			info.AddValue("worldWidth", m_worldWidth);
		}

		#region IMultiObjectEntity Members

		/// <summary>
		/// Pairs with CreateAdditionalV2DObjectList returning null: the extra output of this entity
		/// is the single text object.
		/// </summary>
		public bool DeliversObjectList 
		{
			get 
			{
				return false;
			}
		}

		public V2DObject CreateAdditionalV2DObject() 
		{
			// The text angle comes from the p1→p2 direction in the XY plane, so the label follows
			// the measured line. Its flags leave out ShowInExport, which the dimension line sets.
			double textAngle = BMeasureLine.GetMeasureTextAngle(new Vector2(m_p2.x - m_p1.x, m_p2.y - m_p1.y));
			return new V2DDimText(new Vector2(m_pos), m_text, m_textFont, m_worldHeight, m_worldWidth, 
				m_td.Scaled, textAngle, m_td.Color, 1, m_td.HAlign, m_td.VAlign, 
				V2DObjectBehaviorFlags.ShowInPrintOutput | V2DObjectBehaviorFlags.ShowInPrintPreview, 10);
		}

		public V2DObjectList CreateAdditionalV2DObjectList() 
		{
			return null;
		}

		#endregion

		public override void CopyValuesTo(AcadImportEntity destEntity) 
		{
			// Copies into the destination's existing point, line and text-data objects. m_text and
			// m_textFont are not copied, so the destination keeps its own label and font.
			if(destEntity == null) 
			{
				throw new BaseArgumentNullException("destEntity");
			}
			// Returning here, before the type check, means copying onto itself never throws.
			if(destEntity == this) 
			{
				return;
			}

			AcadImportDimLine otherEntity = destEntity as AcadImportDimLine;

			if(!(destEntity is AcadImportDimLine)) 
			{
				throw new BaseArgumentException("Parameter 'destEntity' is not of type 'AcadImportDimLine'!");
			}
			base.CopyValuesTo(destEntity);

			otherEntity.m_p1.CopyValuesFrom(m_p1);
			otherEntity.m_p2.CopyValuesFrom(m_p2);
			otherEntity.m_pos.CopyValuesFrom(m_pos);
			otherEntity.m_mStyle = m_mStyle;
			otherEntity.m_marginFilled = m_marginFilled;
			otherEntity.m_mLength = m_mLength;
			otherEntity.m_dimLineExtend = m_dimLineExtend;
			otherEntity.m_extLineExtend = m_extLineExtend;
			otherEntity.m_extLineOffset = m_extLineOffset;
			otherEntity.m_extLineSuppressed = m_extLineSuppressed;
			otherEntity.m_lineProps.CopyValuesFrom(m_lineProps);
			otherEntity.m_td.CopyValuesFrom(m_td);
			otherEntity.m_worldHeight = m_worldHeight;
			otherEntity.m_worldWidth = m_worldWidth;
		}

		public override V2DObject CreateV2DObject() 
		{
			// Only the line is built here; the label comes from CreateAdditionalV2DObject.
			return new V2DDimLine(new Vector2(m_p1), new Vector2(m_p2), new Vector2(m_pos), m_mStyle, m_marginFilled, m_mLength, 
				m_dimLineExtend, m_extLineExtend, m_extLineOffset, m_lineProps, 
				V2DObjectBehaviorFlags.ShowInPrintOutput | V2DObjectBehaviorFlags.ShowInPrintPreview | V2DObjectBehaviorFlags.ShowInExport, m_extLineSuppressed);
		}

		#region IMultiObjectEntity Members

		/// <summary>
		/// Grows the box by p1 and p2 only; m_pos and the text extent are not included.
		/// </summary>
		public override void AddBounds(CyMath.Geo2D.BBox2 boundingBox) 
		{
			if(m_p1.x < boundingBox.min.x) boundingBox.min.x = m_p1.x;
			if(m_p1.y < boundingBox.min.y) boundingBox.min.y = m_p1.y;
			if(m_p2.x < boundingBox.min.x) boundingBox.min.x = m_p2.x;
			if(m_p2.y < boundingBox.min.y) boundingBox.min.y = m_p2.y;
			if(m_p1.x > boundingBox.max.x) boundingBox.max.x = m_p1.x;
			if(m_p1.y > boundingBox.max.y) boundingBox.max.y = m_p1.y;
			if(m_p2.x > boundingBox.max.x) boundingBox.max.x = m_p2.x;
			if(m_p2.y > boundingBox.max.y) boundingBox.max.y = m_p2.y;
		}

		#endregion
        
		/// <summary>
		/// Moves all three points in the XY plane, so the text keeps its place relative to the
		/// line. z stays unchanged.
		/// </summary>
		public override void Translate(Vector2 translation) 
		{
			m_p1.Translate(translation.x, translation.y, 0);
			m_p2.Translate(translation.x, translation.y, 0);
			m_pos.Translate(translation.x, translation.y, 0);
		}
		#endregion

		#region other methods

		/// <summary>
		/// This method calculates the world height and world width of the text. 
		/// (if the drawing is not scaled, contains no world coordinates)
		/// Requires a valid CyCore.Document instance.
		/// </summary>
		public void UpdateWorldDimensions(CyCore.IView view) 
		{
			// Measures with a Graphics from the view if it is a Form, otherwise from the main MDI
			// form. With neither, the extents stay as they were.
			Form parent = view as Form;

			if(parent == null)
			{
				parent = CyCore.Application.MDIForm;
			}

			if(parent != null)
			{
				Graphics g = parent.CreateGraphics();

				double aspectRation = 1;

				V2DText.GetTextBoxDIN(g, m_textFont, CyCore.V2D.V2DText.GetOutputText(m_text, view != null ? view.Document : null, view), ref m_worldHeight, ref m_worldWidth, ref aspectRation, false);
				g.Dispose();

				// For scaled text, height = measured factor × TextData.WorldHeight, and width
				// keeps the measured height/width ratio. E.g. measured 2×8 gives ar 0.25; a factor
				// of 1.2 and WorldHeight 0.5 give height 0.6 and width 2.4. A measured width of 0
				// makes the width equal the height.
				if(m_td.Scaled)
				{
					double ar = (m_worldWidth != 0) ? m_worldHeight / m_worldWidth : 1;
					m_worldHeight = aspectRation * m_td.WorldHeight;
					m_worldWidth = m_worldHeight / ar;
				}
			}
		}

		public LineProperties LineProps 
		{
			get
			{
				return m_lineProps;
			}
		}

		public TextData TextData
		{
			get
			{
				return m_td;
			}
		}

		#endregion

		#region private Methoden
		/// <summary>
		/// This method initialises the dimensions of this entity with the help
		/// of the AcadDimension interface of Teigha for DWG. The Vector3-fields
		/// of this class will be smashed. The Vector3-fields of this class will
		/// be used to initialise the shape. The values of the AcadDimension will
		/// be added to the already existing values
		/// </summary>
		/// <param name="entity">must be a IAcadDimRotated or IAcadDimAligned entity</param>
		private void InitDimLinear(TeighaX.IAcadEntity entity, double scaling) 
		{
			object tagArray = null;
			object valueArray = null;

			// One of these casts must succeed; the rest of the method reads properties from
			// whichever is non-null.
			TeighaX.IAcadDimRotated dimR = entity as TeighaX.IAcadDimRotated;
			TeighaX.IAcadDimAligned dimA = entity as TeighaX.IAcadDimAligned;

			if(dimR == null && dimA == null) 
			{
				throw new BaseArgumentException("Entity is not an 'IAcadDimRotated' or 'IAcadDimAligned'.", "entity");
			}

			m_isAligned = (dimA != null);

			TeighaX.IAcadDimension dim = (dimR != null) ? (TeighaX.IAcadDimension)dimR : dimA;

			// Dumps the dimension into parallel arrays of DXF group codes and values, where index
			// i of each array belongs together.
			TeighaX.OdaBagFilerClass filer = new TeighaX.OdaBagFilerClass();
			filer.ObjectToBuffer(dim, ref tagArray, ref valueArray);

			short[] tags = (short[])tagArray;
			object[] values = (object[])valueArray;

			Vector3 p2 = null;

			// Group code 13 fills m_p1, 14 fills m_p2, 11 fills m_pos and 10 fills a local point.
			// Only values that are double arrays of length 3 are taken; anything else leaves the
			// target as it was.
			for(int i=0;i<tags.Length;i++) 
			{
				Vector3 point = null;

				if(tags[i] == 13) 
				{
					point = m_p1;
				}
					//the point the line is rotated around - aka the intersection point of both lines
				else if(tags[i] == 14) 
				{
					point = m_p2;
				}
					// the position of the dimension text
				else if(tags[i] == 11) 
				{
					point = m_pos;
				}
					// the intersection point of the lines
				else if(tags[i] == 10) 
				{
					p2 = new Vector3();
					point = p2;
				}

				if(point != null) 
				{//only if one of the dim system vars has been found
					double[] val = values[i] as double[];
					// vector has either length 2 (points) or 3 (vectors)
					if(val != null && val.Length == 3) 
					{
						point.x = val[0];
						point.y = val[1];
						point.z = val[2];
					}
				}
			}

			// When group code 10 was read and does not compare equal to the zero vector, it is
			// swapped with m_p2. m_p2 then holds the group 10 point and p2 the group 14 point, and
			// these two define the dimension line below.
			if(p2 != null && p2 != Vector3.zeroVector) 
			{
				Vector3 temp = new Vector3(m_p2);
				m_p2.CopyValuesFrom(p2);
				p2.CopyValuesFrom(temp);
			}

			// initialise dim line shape:
			m_marginFilled = false;
			// Lengths get the same scaling that the constructor applies to the points afterwards.
			if(dimR != null)
				m_mLength = dimR.ArrowheadSize * scaling;
			else
				m_mLength = dimA.ArrowheadSize * scaling;

			if(dimR != null)
				m_dimLineExtend = dimR.DimensionLineExtend * scaling;
			else
				m_dimLineExtend = dimA.DimensionLineExtend * scaling;

			if(dimR != null)
				m_extLineExtend = dimR.ExtensionLineExtend * scaling;
			else
				m_extLineExtend = dimA.ExtensionLineExtend * scaling;

			if(dimR != null)
				m_extLineOffset = dimR.ExtensionLineOffset * scaling;
			else
				m_extLineOffset = dimA.ExtensionLineOffset * scaling;

			if(dimR != null)
				m_extLineSuppressed = (dimR.ExtLine1Suppress || dimR.ExtLine2Suppress);
			else
				m_extLineSuppressed = (dimA.ExtLine1Suppress || dimA.ExtLine2Suppress);

			// If all three extension settings are below 0.001 in magnitude, fixed defaults replace
			// them, and a margin length below 0.001 becomes 0.2. Both checks see the already
			// scaled values.
			if(Math.Abs(m_dimLineExtend) < 0.001 && Math.Abs(m_extLineExtend) < 0.001
				&& Math.Abs(m_extLineOffset) < 0.001) 
			{
				m_dimLineExtend = 0.1;
				m_extLineExtend = 0.1;
				m_extLineOffset = 0;
			}
			if(m_mLength < 0.001) 
			{
				m_mLength = 0.2;
			}

			// position of point 1 (p1)

			// move p1 to be perpendicular to the dimension line ([m_p2, p2]) going throw
			// the position of p1. This is for alligned to e.g. move the start to be at the
			// line and not far away from the dimension line.
			Line2 dimLine = new Line2(m_p2, p2);
			// Moves p1 next to m_p2, offset from the dimension line by p1's perpendicular
			// distance. Example: m_p2 (0,0), p2 (10,0), p1 (3,5): the foot point is (3,0). The
			// segment (3,5)→(3,0) is shifted by (−3,0), so p1 becomes (0,5) and the measured
			// distance is 5.
			if(CyMath.Util.Abs(dimLine.Length) > 0.00001) 
			{
				Vector2 intersection = dimLine.PerpendicularPoint(new Vector2(m_p1));
				Line2 m1Line = new Line2(new Vector2(m_p1), intersection);
				m1Line.Translate(dimLine.p1 - m1Line.p2);
				m_p1.CopyValuesFrom(new Vector3(m1Line.p1));
			}

			// initialise dim line marginStyle ("length-related-properties"):
			switch(dimR != null ? dimR.Arrowhead1Type : dimA.Arrowhead1Type) 
			{
				// Only the first arrowhead's type decides the margin. Blank or closed shapes give
				// an unfilled Arrow, filled box or datum a filled Arrow, dots a filled LineOver,
				// and ticks or user blocks LineOver. Origin marks and blank dots give
				// LineShortend. Integral and none give LineSimple with margin length 0, overriding
				// the 0.2 fallback above.
				case TeighaX.AcDimArrowheadType.acArrowClosedBlank: 
				case TeighaX.AcDimArrowheadType.acArrowClosed: 
				case TeighaX.AcDimArrowheadType.acArrowBoxBlank: 
				case TeighaX.AcDimArrowheadType.acArrowDatumBlank: 
					m_mStyle = MarginStyle.Arrow;
					break;
				case TeighaX.AcDimArrowheadType.acArrowBoxFilled: 
				case TeighaX.AcDimArrowheadType.acArrowDatumFilled: 
					m_mStyle = MarginStyle.Arrow;
					m_marginFilled = true;
					break;
				case TeighaX.AcDimArrowheadType.acArrowDot: 
				case TeighaX.AcDimArrowheadType.acArrowDotSmall: 
					m_mStyle = MarginStyle.LineOver;
					m_marginFilled = true;
					break;
				case TeighaX.AcDimArrowheadType.acArrowArchTick: 
				case TeighaX.AcDimArrowheadType.acArrowOblique: 
				case TeighaX.AcDimArrowheadType.acArrowUserDefined: 
					m_mStyle = MarginStyle.LineOver;
					break;
				case TeighaX.AcDimArrowheadType.acArrowOrigin: 
				case TeighaX.AcDimArrowheadType.acArrowOrigin2: 
				case TeighaX.AcDimArrowheadType.acArrowDotBlank: 
					m_mStyle = MarginStyle.LineShortend;
					break;
				case TeighaX.AcDimArrowheadType.acArrowIntegral: 
				case TeighaX.AcDimArrowheadType.acArrowNone: 
					m_mStyle = MarginStyle.LineSimple;
					m_mLength = 0;
					break;
				default: 
					m_mStyle = MarginStyle.LineSimple;
					break;
			}
			// initialise textdata:
			m_td.Scaled = true;
			// The text height becomes a scaled world height, which UpdateWorldDimensions later
			// uses for the final extents.
			m_td.WorldHeight = dim.TextHeight * scaling;
		}
		#endregion
	}
}
