// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyMath;

namespace Brivelin.CyNcStruct
{
	/// <summary>
	/// The base of the NC structure's objects: a name and parameters, under a parent node.
	/// </summary>
	[Serializable]
	public abstract class NcBaseObj : ISerializable
	{
		protected string mName;
		protected NcParaCollection mParameter = new NcParaCollection();
		// The parent node.
		internal object mParent;

		protected NcBaseObj(NcBaseNode parent)
		{
			mParent = parent;
		}

		protected NcBaseObj(SerializationInfo info, StreamingContext context)
		{
			mName = info.GetString("name");
			mParameter = (NcParaCollection)info.GetValue("parameter", typeof(NcParaCollection));
		}

		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		public NcParaCollection Parameter { get { return mParameter; } }

		public NcBaseNode Parent { get { return mParent as NcBaseNode; } }

		public object Tag { get; set; }

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("name", mName);
			info.AddValue("parameter", mParameter);
		}

		public abstract NcBaseObj Clone(object parentObj);

		/// <summary>Copies name, parameters and tag of <paramref name="source"/>.</summary>
		public virtual void Copy(NcBaseObj source)
		{
			mName = source.mName;
			mParameter = source.mParameter.Clone();
			Tag = source.Tag;
		}

		/// <summary>The value of the parameter of that name; 0 where there is none.</summary>
		public double GetParaDouble(string name)
		{
			NcPara para = mParameter.Find(name);
			return para != null ? para.mVal.dVal : 0.0;
		}

		public double GetParaDouble(int index)
		{
			return mParameter[index].mVal.dVal;
		}

		/// <summary>Same type and name, and parameter values equal within <paramref name="tolerance"/>.</summary>
		internal virtual bool IsEqual(NcBaseObj obj, double tolerance)
		{
			if (obj == null || obj.GetType() != GetType() || obj.mName != mName || obj.mParameter.Count != mParameter.Count)
			{
				return false;
			}
			for (int i = 0; i < mParameter.Count; i++)
			{
				if (Util.Abs(mParameter[i].mVal.dVal - obj.mParameter[i].mVal.dVal) > tolerance)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>Evaluates the parameters against the parent's.</summary>
		internal virtual bool ComputeParameters()
		{
			NcBaseObj parentObj = mParent as NcBaseObj;
			NcParaCollection parentParameter = parentObj == null ? null : parentObj.Parameter;
			foreach (NcPara para in mParameter)
			{
				para.ComputeValues(this, parentParameter);
			}
			return true;
		}

		public virtual int MaterialID { get; set; }

		public virtual List<NcMovementTranslation> Movements { get; set; } = new List<NcMovementTranslation>();

		/// <summary>NC machining, the CAD engine's work: the stand-in leaves the node where it is and keeps its movements listed.</summary>
		public virtual void ComputeMovementsAndParameter()
		{
		}
	}
}
