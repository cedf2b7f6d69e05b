/*
 * Builds a prism along local X with a section of width WY that reaches down to -HZ from a roof
 * through y = 0, z = 0, whose two halves rise at the pitch angles PiL and PiR.
 * CreateTrapeziumSolid computes the section corners, repeats them at both ends of the length and
 * assembles two end faces plus one side face per section edge. It returns the solid transformed by
 * the given matrix; CreateSolid wraps it and stores the result.
 */
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.CyUtil;
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyNcStruct.Solids
{
	[Serializable()]
	public class SolidTrapezium : NcBaseSolid
	{
		private SolidTrapezium(NcBaseNode parent) : base(parent)
		{
			
		}

		public SolidTrapezium(NcBaseNode parent, string name, string lenX, string widthY, string heightZ, string pitchL, string pitchR) : base(parent)
		{
			mName = name;
			mParameter.SetCapacity(5);
			mParameter.Add(new NcPara("LX", 0, lenX));
			mParameter.Add(new NcPara("WY", 0, widthY));
			mParameter.Add(new NcPara("HZ", 0, heightZ));
			mParameter.Add(new NcPara("PiL", 0, pitchL));
			mParameter.Add(new NcPara("PiR", 0, pitchR));
		}

		// no-public-members
		protected SolidTrapezium(SerializationInfo info, StreamingContext context) : base(info, context)
		{


		}
		// no-public-members/

		public override NcBaseObj Clone(object parentObj)
		{
			SolidTrapezium clone = new SolidTrapezium(parentObj as NcBaseNode);
			clone.Copy(this);
			return clone;
		}

		internal Brivelin.CySolid.Solid CreateTrapeziumSolid(Matrix34 matrix)
		{
			try
			{
				// LX and WY are read here and halved below; a near-zero length, width or height
				// yields no solid.
				double halfLen = Parameter[0].mVal.dVal;
				double halfWidth = Parameter[1].mVal.dVal;
				double height = Parameter[2].mVal.dVal;
				if (Util.Abs(halfLen) < 1e-8)
				{
					return null;
				}

				if (Util.Abs(halfWidth) < 1e-8)
				{
					return null;
				}

				if (Util.Abs(height) < 1e-8)
				{
					return null;
				}

				double degToRad = 0.017453292519943295;
				// Pitches are in degrees; one whose cosine is near zero, such as 90, is reset to 0
				// so its tangent stays finite.
				double pitchLeft = Parameter[3].mVal.dVal * degToRad;
				double pitchRight = Parameter[4].mVal.dVal * degToRad;
				halfLen /= 2;
				halfWidth /= 2;
				if (Util.Abs(Util.Cos(pitchLeft)) < 1e-8)
				{
					pitchLeft = 0;
				}

				if (Util.Abs(Util.Cos(pitchRight)) < 1e-8)
				{
					pitchRight = 0;
				}

				// Roof heights at the +Y edge (left) and the -Y edge (right), measured from the
				// ridge at z = 0: with WY = 1 and PiL = 45, topLeft is 0.5.
				double topLeft = halfWidth * Util.Tan(pitchLeft);
				double topRight = halfWidth * Util.Tan(pitchRight);
				double minTop = Util.Min(topLeft, topRight);
				// Keeps at least 0.1 between the lower roof edge and the bottom: with a roof edge
				// at -0.5 and HZ = 0.3 the sum is -0.2, so the height becomes 0.6.
				if (height + minTop < 0.1)
				{
					height = Util.Abs(minTop) + 0.1;
				}

				Vector3[] corners = null;
				// When both roof heights are zero, or they cancel so the roof is one straight
				// slope through the centre, four corners per end suffice; otherwise a fifth corner
				// at (0, 0) forms the ridge or valley. Indices below half the array length hold
				// the -X end, and the rest repeat those corners at +X.
				if (Util.Abs(topLeft) < 1e-8 && Util.Abs(topRight) < 1e-8 || Util.Abs(topLeft + topRight) < 1e-8)
				{
					corners = new Vector3[8];
					corners[3] = new Vector3(-halfLen, halfWidth, topLeft);
					corners[2] = new Vector3(-halfLen, -halfWidth, topRight);
					corners[1] = new Vector3(-halfLen, -halfWidth, -height);
					corners[0] = new Vector3(-halfLen, halfWidth, -height);
					corners[7] = new Vector3(halfLen, halfWidth, topLeft);
					corners[6] = new Vector3(halfLen, -halfWidth, topRight);
					corners[5] = new Vector3(halfLen, -halfWidth, -height);
					corners[4] = new Vector3(halfLen, halfWidth, -height);
				}
				else
				{
					corners = new Vector3[10];
					corners[4] = new Vector3(-halfLen, 0, 0);
					corners[3] = new Vector3(-halfLen, -halfWidth, topRight);
					corners[2] = new Vector3(-halfLen, -halfWidth, -height);
					corners[1] = new Vector3(-halfLen, halfWidth, -height);
					corners[0] = new Vector3(-halfLen, halfWidth, topLeft);
					corners[9] = new Vector3(halfLen, 0, 0);
					corners[8] = new Vector3(halfLen, -halfWidth, topRight);
					corners[7] = new Vector3(halfLen, -halfWidth, -height);
					corners[6] = new Vector3(halfLen, halfWidth, -height);
					corners[5] = new Vector3(halfLen, halfWidth, topLeft);
				}

				int sideCount = corners.Length / 2;
				Brivelin.CySolid.Solid solid = new Brivelin.CySolid.Solid();
				Poly3List faces = new Poly3List();
				Brivelin.CyMath.Geo3D.Poly3 face = new Brivelin.CyMath.Geo3D.Poly3();
				// The -X end face lists its corners in order and the +X face in reverse, so the
				// two are wound oppositely; each side face joins corners i and i+1 at both ends,
				// closing from the last corner back to 0.
				for (int i = 0; i < sideCount; i++)
				{
					face.Points.Add(corners[i]);
				}

				faces.Add(face);
				face = new Brivelin.CyMath.Geo3D.Poly3();
				for (int i = sideCount - 1; i >= 0; i--)
				{
					face.Points.Add(corners[sideCount + i]);
				}

				faces.Add(face);
				for (int i = 0, count = sideCount; i < count; i++)
				{
					face = new Brivelin.CyMath.Geo3D.Poly3();
					int next = i + 1;
					if (next >= count)
					{
						next = 0;
					}

					face.Points.Add(corners[i]);
					face.Points.Add(corners[i + count]);
					face.Points.Add(corners[next + count]);
					face.Points.Add(corners[next]);
					faces.Add(face);
				}

				// Built in local coordinates, then moved by the matrix; any exception is logged
				// and gives null.
				solid.Construct(faces, mMatID);
				solid.Transform(new Matrix4(matrix));
				return solid;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
				return null;
			}
		}

		/// <summary>
		///  Creates NcBaseSolid.
		/// </summary>
		/// <param name="globMatrix"> Solid transformation Matrix..</param>
		/// <returns>bool value indicates if NcBaseSolid was created successfully.</returns>
		public override bool CreateSolid(Matrix34 globMatrix)
		{
			try
			{
				Matrix34 matrix = globMatrix.Clone() as Matrix34;
				Brivelin.CySolid.Solid solid = CreateTrapeziumSolid(matrix);
				// A null solid leaves mSolid unchanged and returns false.
				if (solid != null)
				{
					mSolid = new SolidObj(matrix, this, solid, null);
					return true;
				}

				return false;
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
				return false;
			}
		}
	}
}
