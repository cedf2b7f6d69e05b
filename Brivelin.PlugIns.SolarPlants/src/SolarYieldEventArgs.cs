/*
 * Event arguments that pass a SolarYield value to event handlers through a read-only property.
 */
using System;

namespace Brivelin.PlugIns.SolarPlants
{
    internal class SolarYieldEventArgs : EventArgs
    {
        private readonly SolarYield mSolarYield;

        public SolarYieldEventArgs(SolarYield solarYield)
        {
            mSolarYield = solarYield;
        }

        public SolarYield SolarYield
        {
            get { return mSolarYield; }
        }
    }
}
