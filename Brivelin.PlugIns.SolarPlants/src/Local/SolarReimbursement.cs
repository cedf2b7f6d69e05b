/*
 * Gives SolarReimbursementData a fixed four-level tariff. The yearly energy is shared out in
 * proportion to how much of the plant's peak power falls in each boundary band, and each share is
 * paid at that band's level. SolarParams is the control that edits these levels and boundaries.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC;
using Brivelin.CyMath;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.SolarPlants.Local
{
	[Serializable]
	public class SolarReimbursement : SolarReimbursementData
	{
		#region Private properties
		private string m_locale = "DE";
		#endregion // Private properties

		#region Constructor
		public SolarReimbursement(string identifier) : base(identifier, 4)
		{
		}

		/// <summary>
		/// Used by Clone so that the copy keeps the base data.
		/// </summary>
		protected SolarReimbursement(SolarReimbursement obj)
			: base(obj)
		{
		}

		protected SolarReimbursement(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion // Constructor

		#region Clone

		public override object Clone()
		{
			return new SolarReimbursement(this);
		}

		#endregion // Clone

		#region Properties

		public override string Locale
		{
			get { return m_locale; }
			set { m_locale = value; }
		}
		#endregion // Properties

		#region Public methods

		/// <summary>
		/// Peak power is divided by 1000 to match the boundary scale. Example: boundaries 10 and
		/// 40, levels 0.127 and 0.1236, peak 20000 and energy 1000 give 20, then 10/20*1000*0.127 =
		/// 63.5 plus 10/20*1000*0.1236 = 61.8, which is 125.3, or 0.1253 after the final division.
		/// Power above Boundaries[2] is paid at Levels[3].
		/// </summary>
		public override double ComputeReimbursementPerYear(double sumPeakPower, double energyPerYear)
		{
			// Only the number of levels is checked; the code reads Boundaries[0] to Boundaries[2].
			if (Levels.Count != 4)
			{
				throw new BaseInvalidOperationException("Invalid number of solar reimbursement levels!");
			}
			sumPeakPower /= 1000.0;
			double result;
			if (sumPeakPower < Boundaries[0])
			{
				result = energyPerYear * Levels[0];
			}
			else if (sumPeakPower < Boundaries[1])
			{
				result = Boundaries[0] / sumPeakPower * energyPerYear * Levels[0];
				result += (sumPeakPower - Boundaries[0]) / sumPeakPower * energyPerYear * Levels[1];
			}
			else if (sumPeakPower < Boundaries[2])
			{
				result = Boundaries[0] / sumPeakPower * energyPerYear * Levels[0];
				result += (Boundaries[1] - Boundaries[0]) / sumPeakPower * energyPerYear * Levels[1];
				result += (sumPeakPower - Boundaries[1]) / sumPeakPower * energyPerYear * Levels[2];
			}
			else
			{
				result = Boundaries[0] / sumPeakPower * energyPerYear * Levels[0];
				result += (Boundaries[1] - Boundaries[0]) / sumPeakPower * energyPerYear * Levels[1];
				result += (Boundaries[2] - Boundaries[1]) / sumPeakPower * energyPerYear * Levels[2];
				result += (sumPeakPower - Boundaries[2]) / sumPeakPower * energyPerYear * Levels[3];
			}
			result /= 1000.0;
			return result;
		}

		public override ISolarParamsControl CreateParamsControl()
		{
			return new SolarParams();
		}
		#endregion // Public methods
	}
}
