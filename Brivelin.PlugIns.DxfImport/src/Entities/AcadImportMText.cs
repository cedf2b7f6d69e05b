using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore;

namespace Brivelin.PlugIns.DxfImport.Entities
{
	/// <summary>
	/// Class to describe a multiline text entity. The attachment point gives the alignment; the
	/// position is moved to the top-left corner as for single-line texts.
	/// </summary>
	[Serializable]
	public class AcadImportMText : AcadImportEntity, IDisposable
	{
		#region private fields

		private readonly Vector3 m_point;
		private readonly TextData m_td;
		private readonly string m_text;
		[NonSerialized]
		private Font m_textFont;
		private double m_worldHeight;
		private double m_worldWidth;
		private readonly double m_rotAngle;
		private bool m_disposed;

		#endregion

		/// <summary>
		/// Throws when the entity is not an IAcadMText.
		/// </summary>
		public AcadImportMText(TeighaX.IAcadMText entity, Vector3 insertPoint) : base(entity)
		{
			if(entity == null)
			{
				throw new BaseArgumentException("Entity is not an 'IAcadMText'.", "entity");
			}
			m_text = entity.TextString;
			m_point = insertPoint;
			m_td = new TextData();
			// Attachment points run 1..9 row by row from top left: the column gives the
			// horizontal, the row the vertical alignment.
			int attachment = (int)entity.AttachmentPoint - 1;
			m_td.HAlign = (HAlignment)(attachment % 3);
			m_td.VAlign = (VAlignment)(attachment / 3);
			m_textFont = m_td.CreateFont();
			// The multiline text gives its rotation in radians.
			m_rotAngle = entity.Rotation;
			m_worldHeight = 0.1;
			m_worldWidth = 0.1;
		}

		public AcadImportMText(AcadImportMText source) : base(source)
		{
			m_point = new Vector3(source.m_point);
			m_text = source.m_text;
			m_td = (TextData)source.m_td.Clone();
			m_textFont = m_td.CreateFont();
			m_worldHeight = source.m_worldHeight;
			m_worldWidth = source.m_worldWidth;
			m_rotAngle = source.m_rotAngle;
		}

		protected AcadImportMText(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_point = (Vector3)info.GetValue("point", typeof(Vector3));
			m_text = info.GetString("text");
			m_td = (TextData)info.GetValue("textData", typeof(TextData));
			m_worldHeight = info.GetDouble("worldHeight");
			m_worldWidth = info.GetDouble("worldWidth");
			m_rotAngle = info.GetDouble("rotAngle");
			m_textFont = m_td.CreateFont();
		}

		public override object Clone()
		{
			return new AcadImportMText(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if(!m_disposed && disposing && m_textFont != null)
			{
				m_textFont.Dispose();
				m_textFont = null;
			}
			m_disposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("point", m_point);
			info.AddValue("text", m_text);
			info.AddValue("textData", m_td);
			info.AddValue("worldHeight", m_worldHeight);
			info.AddValue("worldWidth", m_worldWidth);
			info.AddValue("rotAngle", m_rotAngle);
		}

		public override void CopyValuesTo(AcadImportEntity destEntity)
		{
			AcadImportMText other = destEntity as AcadImportMText;
			if(other == null)
			{
				throw new BaseArgumentException("Parameter 'destEntity' is not of type 'AcadImportMText'!");
			}
			base.CopyValuesTo(destEntity);
			other.m_point.CopyValuesFrom(m_point);
			other.m_td.CopyValuesFrom(m_td);
			other.m_worldHeight = m_worldHeight;
			other.m_worldWidth = m_worldWidth;
		}

		public override V2DObject CreateV2DObject()
		{
			return new V2DText(new Vector2(m_point), m_text, m_textFont, m_worldHeight, m_worldWidth, m_td.Scaled, m_rotAngle, m_td.Color,
				1, m_td.HAlign, m_td.VAlign, V2DObjectBehaviorFlags.ShowInPrintOutput | V2DObjectBehaviorFlags.ShowInPrintPreview | V2DObjectBehaviorFlags.ShowInExport, 10);
		}

		public override void AddBounds(CyMath.Geo2D.BBox2 boundingBox)
		{
			boundingBox.Add(new Vector2(m_point.x, m_point.y - m_worldHeight));
			boundingBox.Add(new Vector2(m_point.x + m_worldWidth, m_point.y));
		}

		public override void Translate(Vector2 translation)
		{
			m_point.Translate(translation.x, translation.y, 0);
		}

		public TextData TextData
		{
			get { return m_td; }
		}

		/// <summary>
		/// Call this after changing TextData so the next CreateV2DObject uses the new font.
		/// </summary>
		public void UpdateFont()
		{
			if(m_textFont != null)
			{
				m_textFont.Dispose();
			}
			m_textFont = m_td.CreateFont();
		}

		/// <summary>
		/// Measures the text and scales the box to the world height of TextData (as for single-line texts).
		/// </summary>
		public void UpdateWorldDimensions(IView view)
		{
			Form parent = view as Form ?? CyCore.Application.MDIForm;
			if(parent == null)
			{
				return;
			}
			using(Graphics g = parent.CreateGraphics())
			{
				double aspectRation = 1;
				V2DText.GetTextBoxDIN(g, m_textFont, V2DText.GetOutputText(m_text, view != null ? view.Document : null, view), ref m_worldHeight, ref m_worldWidth, ref aspectRation, false);
				if(m_td.Scaled)
				{
					double ar = (m_worldWidth != 0) ? m_worldHeight / m_worldWidth : 1;
					m_worldHeight = aspectRation * m_td.WorldHeight;
					m_worldWidth = m_worldHeight / ar;
				}
			}
		}

		/// <summary>
		/// Moves the position from the attachment point to the top-left corner.
		/// </summary>
		public void UpdatePosition()
		{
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
	}
}
