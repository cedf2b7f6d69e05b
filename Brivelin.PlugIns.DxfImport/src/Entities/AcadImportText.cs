/*
 * Wraps a single-line text entity from the Teigha COM interface as an importable entity that draws
 * as one V2DText. The import constructor copies the string and rotation, and CalcPosition picks
 * the anchor point and maps the source alignment onto horizontal and vertical alignment.
 * UpdateWorldDimensions measures the text extents. UpdatePosition then uses those extents to move
 * the anchor to the top-left corner, which is what AddBounds assumes. Serialization writes Version
 * 10 data, and the deserialization constructor reads the rotation angle only from that version on.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore;

namespace Brivelin.PlugIns.DxfImport.Entities
{
	[Serializable]
	public class AcadImportText : AcadImportEntity, IDisposable
	{
		#region private fields

		/// <summary>
		/// Anchor point; the readonly reference is changed in place by Translate, UpdatePosition
		/// and CopyValuesTo.
		/// </summary>
		private readonly Vector3 m_point;
		private readonly TextData m_td;
		private string m_text;
		private Font m_textFont;
		private double m_worldHeight;
		private double m_worldWidth;
		private double m_rotAngle;
		private bool m_disposed;
		private const int CurrentVersion = 10;

		#endregion

		#region constructors/destructors

		public AcadImportText(TeighaX.IAcadEntity entity, Vector3 insertPoint, Vector3 alignPoint) : base(entity) 
		{
			// Marks the data layout that includes the Angle entry.
			Version = 10;
			TeighaX.IAcadText ent = entity as TeighaX.IAcadText;
			if(ent == null) 
			{
				throw new BaseArgumentException("Entity is not an 'IAcadText'.", "entity");
			}

			m_text = ent.TextString;
			m_td = new TextData();
            // m_td must exist before this call, because CalcPosition writes its alignment; the
            // font is created afterwards from the same data.
            m_point = CalcPosition(ent, insertPoint, alignPoint);
			m_textFont = m_td.CreateFont();
			// The source rotation is in degrees, while V2DText receives radians.
			m_rotAngle = CyMath.Util.DegreesToRadians(ent.Rotation);

            // When we have an empty drawing, we have to initially calculate a little text size
            // in order to get a viewable just drawing in the initial print preview.
            // If this is not done, the preview uses scaling = 1.
			m_worldHeight = 0.1;
			m_worldWidth = 0.1;
		}

		public AcadImportText(AcadImportText source) : base(source) 
		{
			// Each reference field is copied only when present on the source, and no font is
			// created without text data. String.Clone returns the same immutable instance.
			if(source.m_point != null) 
			{
				m_point = (Vector3)source.m_point.Clone();
			}
			if(source.m_text != null) 
			{
				m_text = (string)source.m_text.Clone();
			}
			if(source.m_td != null) 
			{
				m_td = (TextData)source.m_td.Clone();
				m_textFont = m_td.CreateFont();
			}
			m_worldHeight = source.m_worldHeight;
			m_worldWidth = source.m_worldWidth;
			m_rotAngle = source.m_rotAngle;
		}
	    
		protected AcadImportText(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
			m_point = (Vector3)info.GetValue("point", typeof(Vector3));
			m_text = info.GetString("text");
			m_td = (TextData)info.GetValue("textData", typeof(TextData));

			m_worldHeight = info.GetDouble("worldHeight");
			m_worldWidth = info.GetDouble("worldWidth");
			m_rotAngle = 0;
			// Data older than Version 10 keeps angle 0. A missing Angle entry raises
			// SerializationException, which is logged as a warning instead of failing the load.
			try
			{
				if(Version >= 10) m_rotAngle = info.GetDouble("Angle");
			}
			catch(SerializationException e)
			{
				Logging.Log(this, "Deserialization constructor", e.Message, LoggingType.Warning);
			}
			m_textFont = m_td.CreateFont();
		}

		public override object Clone()
		{
			return new AcadImportText(this);
		}
	    
		// dispose code according to dispose pattern in reharp:
		protected virtual void Dispose(bool disposing)
		{
			if(!m_disposed)
			{
				if(disposing)
				{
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

		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			// Version 10 matches the Angle entry written below, which the deserialization
			// constructor reads from that version on.
			Version = 10;
			base.GetObjectData(info, context);
			info.AddValue("point", m_point);
			info.AddValue("text", m_text);
			info.AddValue("textData", m_td);
			info.AddValue("worldHeight", m_worldHeight);
			info.AddValue("worldWidth", m_worldWidth);
			info.AddValue("Angle", m_rotAngle);
		}

		public override void CopyValuesTo(AcadImportEntity destEntity) 
		{
			// Copies into the destination's existing point and text data. The destination's font
			// is not rebuilt; UpdateFont recreates it from the copied text data.
			if(destEntity == null) 
			{
				throw new BaseArgumentNullException("destEntity");
			}
			if(destEntity == this) 
			{
				return;
			}

			AcadImportText otherEntity = destEntity as AcadImportText;

			if(!(destEntity is AcadImportText)) 
			{
				throw new BaseArgumentException("Parameter 'destEntity' is not of type 'AcadImportText'!");
			}
			base.CopyValuesTo(destEntity);

			otherEntity.m_point.CopyValuesFrom(m_point);

			otherEntity.m_text = m_text;
			otherEntity.m_td.CopyValuesFrom(m_td);

			otherEntity.m_worldHeight = m_worldHeight;
			otherEntity.m_worldWidth = m_worldWidth;
			otherEntity.m_rotAngle = m_rotAngle;
		}

		public override V2DObject CreateV2DObject() 
		{

			return new V2DText(new Vector2(m_point), m_text, m_textFont, m_worldHeight, m_worldWidth, m_td.Scaled, m_rotAngle, m_td.Color, 
				1, m_td.HAlign, m_td.VAlign, V2DObjectBehaviorFlags.ShowInPrintOutput | V2DObjectBehaviorFlags.ShowInPrintPreview | V2DObjectBehaviorFlags.ShowInExport, 10);			
		}

		#region IMultiObjectEntity Members

		public override void AddBounds(CyMath.Geo2D.BBox2 boundingBox) 
		{
			// Treats m_point as the top-left corner, so the box spans x to x+width and y−height to
			// y. Example: point (2,5), width 4, height 1 adds the corners (2,4) and (6,5).
			Vector3 pmin = new Vector3(m_point);
			pmin.y -= m_worldHeight;
			Vector3 pmax = new Vector3(m_point);
			pmax.x += m_worldWidth;

			if(pmin.x < boundingBox.min.x) boundingBox.min.x = pmin.x;
			if(pmin.y < boundingBox.min.y) boundingBox.min.y = pmin.y;
			if(pmax.x > boundingBox.max.x) boundingBox.max.x = pmax.x;
			if(pmax.y > boundingBox.max.y) boundingBox.max.y = pmax.y;
		}

		#endregion
        
		public override void Translate(Vector2 translation) 
		{
			m_point.Translate(translation.x, translation.y, 0);
		}

		#endregion

		#region other methods

		public TextData TextData
		{
			get
			{
				return m_td;
			}
		}

		public void UpdateFont() 
		{
			// Call after changing TextData, so the next measurement and V2DText use a matching
			// font. The old font is disposed before the new one is created.
			if(m_textFont != null)
			{
				m_textFont.Dispose();
				m_textFont = null;
			}			
			m_textFont = m_td.CreateFont();
		}

		/// <summary>
		/// This method calculates the world height and world width of the text. 
		/// (if the drawing is not scaled, contains no world coordinates)
		/// Requires a valid CyCore.Document instance.
		/// </summary>
		public void UpdateWorldDimensions(CyCore.IView view) 
		{
			// Measures with a Graphics from the view if it is a Form, otherwise from the main MDI
			// form; with neither, the extents stay unchanged.
			Form parent = view as Form;

			if(parent == null)
			{
				parent = CyCore.Application.MDIForm;
			}

			if(parent != null)
			{
				Graphics g = parent.CreateGraphics();

				double aspectRation = 1;
                Document document = null;
                if (view != null)
                {
                    document = view.Document;
                }

				V2DText.GetTextBoxDIN(g, m_textFont, CyCore.V2D.V2DText.GetOutputText(m_text, document, view), ref m_worldHeight, ref m_worldWidth, ref aspectRation, false);
				g.Dispose();

				// For scaled text, height = measured factor × TextData.WorldHeight, and width
				// keeps the measured height/width ratio. A zero measured width makes the width
				// equal the height.
				if(m_td.Scaled)
				{
					double ar = (m_worldWidth != 0) ? m_worldHeight / m_worldWidth : 1;
					m_worldHeight = aspectRation * m_td.WorldHeight;
					m_worldWidth = m_worldHeight / ar;
				}
			}
		}

		/// <summary>
		/// Shifts the anchor from the alignment point to the top-left corner using the current
		/// world extents, so it belongs after UpdateWorldDimensions. Each call shifts again.
		/// Example: point (10,5), width 4, height 1 with Center/Bottom alignment gives (8,6).
		/// </summary>
		public void UpdatePosition()
		{
			// Returns early for top-left alignment, which needs no move.
			if(m_td == null || (m_td.HAlign == HAlignment.Left 
				&& m_td.VAlign == VAlignment.Top))
			{
				return;
			}

			if(m_td.HAlign == HAlignment.Center)
			{
				m_point.x -= 0.5 * m_worldWidth;
			}
			else if(m_td.HAlign == HAlignment.Right)
			{
				m_point.x -= m_worldWidth;
			}

			if(m_td.VAlign == VAlignment.Center)
			{
				m_point.y += 0.5 * m_worldHeight;
			}
			else if(m_td.VAlign == VAlignment.Bottom)
			{
				m_point.y += m_worldHeight;
			}
		}
        /// <summary>
        /// Returns the align point for every alignment except Left, which uses the insertion point;
        /// a null text yields null. Several source alignments collapse onto one pair, e.g. Center
        /// and Middle both become Center/Bottom. Values not listed leave m_td's alignment
        /// unchanged.
        /// </summary>
        private Vector3 CalcPosition(TeighaX.IAcadText text, Vector3 position, Vector3 align)
        {
            if (text == null)
            {
                return null;
            }
            Vector3 insertPoint = align;
            switch (text.Alignment)
            {
                case TeighaX.AcAlignment.acAlignmentAligned:
                    m_td.HAlign = HAlignment.Center;
                    m_td.VAlign = VAlignment.Center;
                    break;
                case TeighaX.AcAlignment.acAlignmentBottomCenter:
                    m_td.HAlign = HAlignment.Center;
                    m_td.VAlign = VAlignment.Bottom;
                    break;
                case TeighaX.AcAlignment.acAlignmentBottomLeft:
                    m_td.HAlign = HAlignment.Left;
                    m_td.VAlign = VAlignment.Bottom;
                    break;
                case TeighaX.AcAlignment.acAlignmentBottomRight:
                    m_td.HAlign = HAlignment.Right;
                    m_td.VAlign = VAlignment.Bottom;
                    break;
                case TeighaX.AcAlignment.acAlignmentCenter:
                    m_td.HAlign = HAlignment.Center;
                    m_td.VAlign = VAlignment.Bottom;
                    break;
                case TeighaX.AcAlignment.acAlignmentFit:
                    m_td.HAlign = HAlignment.Center;
                    m_td.VAlign = VAlignment.Center;
                    break;
                case TeighaX.AcAlignment.acAlignmentLeft:
                    insertPoint = position;
                    m_td.HAlign = HAlignment.Left;
                    m_td.VAlign = VAlignment.Bottom;
                    break;
                case TeighaX.AcAlignment.acAlignmentMiddle:
                    m_td.HAlign = HAlignment.Center;
                    m_td.VAlign = VAlignment.Bottom;
                    break;
                case TeighaX.AcAlignment.acAlignmentMiddleCenter:
                    m_td.HAlign = HAlignment.Center;
                    m_td.VAlign = VAlignment.Center;
                    break;
                case TeighaX.AcAlignment.acAlignmentMiddleLeft:
                    m_td.HAlign = HAlignment.Left;
                    m_td.VAlign = VAlignment.Center;
                    break;
                case TeighaX.AcAlignment.acAlignmentMiddleRight:
                    m_td.HAlign = HAlignment.Right;
                    m_td.VAlign = VAlignment.Center;
                    break;
                case TeighaX.AcAlignment.acAlignmentRight:
                    m_td.HAlign = HAlignment.Right;
                    m_td.VAlign = VAlignment.Bottom;
                    break;
                case TeighaX.AcAlignment.acAlignmentTopCenter:
                    m_td.HAlign = HAlignment.Center;
                    m_td.VAlign = VAlignment.Top;
                    break;
                case TeighaX.AcAlignment.acAlignmentTopLeft:
                    m_td.HAlign = HAlignment.Left;
                    m_td.VAlign = VAlignment.Top;
                    break;
                case TeighaX.AcAlignment.acAlignmentTopRight:
                    m_td.HAlign = HAlignment.Right;
                    m_td.VAlign = VAlignment.Top;
                    break;
            }
            return insertPoint;
        }
		#endregion
    }
}
