/*
 * Derives the orientation, module geometry and estimated yield of one solar plant section relative
 * to a south direction, from either a roof panel or a flat-roof solar area. Both of those
 * constructors fill slope, azimuth, size, peak power and module count, then run Calculate.
 * Calculate subtracts system losses from an effectivity interpolated out of EffectivityFactors and
 * scales the result by the parent properties' regional yield. Flat opposed areas are evaluated at
 * two azimuths and the two results are averaged. The parent properties object must be set before
 * Calculate runs; the copy constructor transfers computed results without recalculating.
 */
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.RoofPanels;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyMath;
using Brivelin.CyUtil;

using Flat = Brivelin.PlugIns.SolarPlants.Flat;

namespace Brivelin.PlugIns.SolarPlants
{
   #region PlantSection

   /// <summary>
   /// Describes a plant section
   /// </summary>
   [System.Serializable]
   public class PlantSection
   {
      #region Declarations

      /// <summary>
      /// Read by Calculate for PerformanceRatio and RegionalSolarYields; the roof and flat
      /// constructors reject null here, but the copy constructor does not check it.
      /// </summary>
      private readonly SolarResultProperties parentProps;

      //Slope;
      private double slope;
      //Azimut;
      private double azimuth;

      //PeakPower;
      private double peakPower;

      //Width;
      private double width;
      //Height;
      private double height;

      //Number of modules;
      private int numberOfModules;

      //Effectivity;
      private double effectivity;

      //System losses
      private double systemLosses;

      //Yield
      private double effectiveYield;

      //IsFlatOpposed;
      private bool isFlatOpposed;
      /// <summary>
      /// Azimuth of the back-facing half of an opposed flat area. Only the flat constructor sets
      /// it, and only when dirSouth is given; otherwise it is 0. Calculate reads it only when
      /// isFlatOpposed is true.
      /// </summary>
      private double azimuthOpposed;

      // effectivity factors in percent
      // 1st index: slope (0 = 0, 1 = 10, ... 9 = 90 degrees)
      // 2nd index: azimuth (0 = 0, 1 = 10, ... 18 = 180 degrees)
      private static byte[,] EffectivityFactors =
      {
         { 87, 87, 87, 87, 87, 87, 87, 87, 87, 87, 87, 87, 87, 87, 87, 87, 87, 87, 87 },
         { 93, 93, 93, 92, 92, 91, 90, 89, 88, 86, 85, 84, 83, 81, 81, 80, 79, 79, 79 },
         { 97, 97, 97, 96, 95, 93, 91, 89, 87, 85, 82, 80, 77, 75, 73, 71, 70, 70, 70 },
         { 100, 99, 99, 97, 96, 94, 91, 88, 85, 82, 79, 75, 72, 69, 66, 64, 62, 61, 61 },
         { 100, 99, 99, 97, 95, 93, 90, 86, 83, 79, 75, 71, 67, 63, 59, 56, 54, 52, 52 },
         { 98, 97, 96, 95, 93, 90, 87, 83, 79, 75, 70, 66, 61, 56, 52, 48, 45, 44, 43 },
         { 94, 93, 92, 91, 88, 85, 82, 78, 74, 70, 65, 60, 55, 50, 46, 41, 38, 36, 35 },
         { 88, 87, 86, 85, 82, 79, 76, 72, 68, 70, 58, 54, 49, 44, 39, 35, 32, 29, 28 },
         { 80, 79, 78, 77, 75, 72, 68, 65, 61, 56, 51, 47, 42, 37, 33, 29, 26, 24, 23 },
         { 69, 69, 69, 67, 65, 63, 60, 56, 53, 48, 44, 40, 35, 31, 27, 24, 21, 19, 18 },
      };

      #endregion

      #region Constructors

      /// <summary>
      /// Creates a new instance of 'PlantSection'
      /// </summary>
      /// <param name="parentProps">The parent properties</param>
      /// <param name="roofPanel">The roof panel</param>
      /// <param name="dirSouth">The direction to the south</param>
      /// <remarks>If parameter 'dirSouth' is null the azimuth angle will be 0.</remarks>
      public PlantSection(SolarResultProperties parentProps, BaseRoofPanel roofPanel, Vector3 dirSouth)
      {
         if (parentProps == null)
         {
            throw new BaseArgumentNullException("parentProps");
         }
         if (roofPanel == null)
         {
            throw new BaseArgumentNullException("roofPanel");
         }
         this.parentProps = parentProps;

         //get the slope (Neigung)
         if (roofPanel.ParentRoofCrease != null)
         {
            // A roof crease supplies its pitch directly, so the normal-based derivation below only
            // runs for panels without one.
            this.slope = roofPanel.ParentRoofCrease.Pitch;
         }
         else
         {
            // The inverted reference normal serves as the facing direction; its z component shows
            // how far the panel tilts away from horizontal.
            Vector3 refNormalInverted = roofPanel.RefNormal.Inverted();
            //Test if HalfCrease is a ceiling, ...
            if (refNormalInverted.z.NearEqual(1) || refNormalInverted.z.NearEqual(-1))
            {
               this.slope = 0.0;
            }
            //... or parallel to xy plane
            else if (refNormalInverted.z.NearZero())
            {
               this.slope = Util.HalfPI;
            }
            //... compute slope based on the refNormal
            else
            {
               // Slope is 90° minus the angle between the normal and its horizontal projection;
               // for example, a normal rising 60° above horizontal gives 90° − 60° = 30°.
               Vector3 projected = new Vector3(refNormalInverted);
               projected.z = 0.0;
               projected.Normalize();
               this.slope = Util.HalfPI - refNormalInverted.GetAngleTo(projected); //-Util.HalfPI ... Util.HalfPI
            }
         }
         //get Azimuth (Ausrichtung)
         if (dirSouth != null)
         {
            // Only the horizontal part of the facing direction counts for azimuth, so z is zeroed
            // and the vector renormalized. A panel facing straight up has no horizontal direction
            // and gets 0.
            Vector3 normal = roofPanel.RefNormal.Inverted();
            if (normal.z.NearEqual(1))
            {
               this.azimuth = 0;
            }
            else
            {
               normal.z = 0.0;
               normal.Normalize();

               // Taking the absolute angle makes east and west deviations from south equal, which
               // matches the 0–180° azimuth range of EffectivityFactors.
               this.azimuth = Util.Abs(dirSouth.GetAngleTo(normal));
               while (this.azimuth > Util.PI)
               {
                  this.azimuth -= Util.PI;
               }
            }
         }
         else
         {
            this.azimuth = 0;
         }
         // A roof panel that is neither a solar panel nor a solar plant leaves width, height, peak
         // power and module count at 0. The plant checks run after the panel checks, so plant
         // values win for an object that is both.
         BaseSolarPanelProperties props = null;
         BaseSolarPanel panel = roofPanel as BaseSolarPanel;
         if (panel != null)
         {
            props = panel.SolarPanelProps;
         }
         BaseSolarPlant plant = roofPanel as BaseSolarPlant;
         if (plant != null)
         {
            props = plant.PanelProps;
         }
         if (props != null)
         {
            this.width = props.Width;
            this.height = props.Height;
            this.peakPower = props.PeakPower;
         }

         if (panel != null)
         {
            this.numberOfModules = 1;
         }
         if (plant != null)
         {
            this.numberOfModules = plant.PlantProps.GetNumberOfModules();
         }

         // Must run after slope, azimuth and parentProps are set, because Calculate reads all
         // three.
         this.Calculate();
      }

      /// <summary>
      /// Creates a new instance of 'PlantSection'
      /// </summary>
      /// <param name="parentProps">The parent properties</param>
      /// <param name="solarArea">The solar area</param>
      /// <param name="dirSouth">The direction to the south</param>
      public PlantSection(SolarResultProperties parentProps, Flat.BaseSolarArea solarArea, Vector3 dirSouth)
      {
         if (parentProps == null)
         {
            throw new BaseArgumentNullException("parentProps");
         }
         if (solarArea == null)
         {
            throw new BaseArgumentNullException("solarArea");
         }
         this.parentProps = parentProps;

         // Default module count; opposed areas overwrite it below with double this count.
         this.numberOfModules = solarArea.Props.Grid.ModuleCntCommon;
         // Plant properties of any other type leave width, height, peak power and slope at 0.
         Flat.GenericFlatStandard.GenericFlatProperties stdProps = solarArea.IPlantProperties as Flat.GenericFlatStandard.GenericFlatProperties;
         if (stdProps != null)
         {
            this.width = stdProps.Width;
            this.height = stdProps.Height;
            this.peakPower = stdProps.PeakPower;
            this.slope = Util.DegreesToRadians(stdProps.ModuleSlope); // Degrees
         }

         Flat.GenericFlatOpposed.GenericFlatOpposedProperties opposedProps = solarArea.IPlantProperties as Flat.GenericFlatOpposed.GenericFlatOpposedProperties;
         if (opposedProps != null)
         {
            this.width = opposedProps.Width;
            this.height = opposedProps.Height;
            this.peakPower = opposedProps.PeakPower;
            this.slope = Util.DegreesToRadians(opposedProps.ModuleSlope); // Degrees
            this.isFlatOpposed = true;

            this.numberOfModules = solarArea.Props.Grid.ModuleCntCommon * 2;
         }
         if (dirSouth != null)
         {
            // The grid's X direction turned −90° about the Z axis is taken as the facing direction
            // of the modules.
            Vector3 refNormal = new Vector3(solarArea.Props.Grid.DirX).RotatedZ(-Util.HalfPI);

            this.azimuth = Util.Abs(dirSouth.GetAngleTo(refNormal));
            while (this.azimuth > Util.PI)
            {
               this.azimuth -= Util.PI;
            }
            if (isFlatOpposed)
            {
               // The opposite-facing modules are turned by 180°. Their unsigned angle to south is
               // therefore 180° minus the azimuth.
               this.azimuthOpposed = Util.PI - this.azimuth;
            }
         }

         this.Calculate();
      }

      /// <summary>
      /// Copy constructor
      /// </summary>
      public PlantSection(SolarResultProperties newParentProps, PlantSection source)
      {
         if (source == null)
         {
            throw new BaseArgumentNullException("source");
         }
         // The derived values below are copied, not recomputed, so they reflect the source's
         // parent until Calculate is called again.
         this.parentProps = newParentProps;

         this.slope = source.slope;
         this.azimuth = source.azimuth;
         this.azimuthOpposed = source.azimuthOpposed;
         this.isFlatOpposed = source.isFlatOpposed;

         this.peakPower = source.peakPower;

         this.width = source.width;
         this.height = source.height;
         this.numberOfModules = source.numberOfModules;

         this.effectivity = source.effectivity;
         this.systemLosses = source.systemLosses;
         this.effectiveYield = source.effectiveYield;
      }

      #endregion

      #region Properties

      /// <summary>
      /// Setters here and on the other geometry properties do not rerun Calculate; Effectivity,
      /// SystemLosses and EffectiveYield keep their old values until Calculate is called.
      /// </summary>
      public double Slope
      {
         get { return this.slope; }
         set { this.slope = value; }
      }

      public double Azimuth
      {
         get { return this.azimuth; }
         set { this.azimuth = value; }
      }

      public double PeakPower
      {
         get { return this.peakPower; }
         set { this.peakPower = value; }
      }

      public double Width
      {
         get { return this.width; }
         set { this.width = value; }
      }

      public double Height
      {
         get { return this.height; }
         set { this.height = value; }
      }

      public int NumberOfModules
      {
         get { return this.numberOfModules; }
         set { this.numberOfModules = value; }
      }

      /// <summary>
      /// A fraction, not a percent: GetSolarEffectivity scales table values by 0.01, so 95 in the
      /// table becomes 0.95.
      /// </summary>
      public double Effectivity
      {
         get { return this.effectivity; }
      }

      public double SystemLosses
      {
         get { return this.systemLosses; }
      }

      public double EffectiveYield
      {
         get { return this.effectiveYield; }
      }

      public bool IsFlatOpposed
      {
         get { return this.isFlatOpposed; }
         set { this.isFlatOpposed = value; }
      }

      public double AzimuthOpposed
      {
         get { return this.azimuthOpposed; }
         set { this.azimuthOpposed = value; }
      }

      #endregion

      #region Private functions

      /// <summary>
      /// CalculateSystemLosses must come first because both yield expressions subtract
      /// systemLosses. Example: effectivity 0.945 with PerformanceRatio 0.8 gives (0.945 − 0.2) ×
      /// RegionalSolarYields = 0.745 × RegionalSolarYields.
      /// </summary>
      internal void Calculate()
      {
         this.CalculateSystemLosses();
         this.CalculateEffectivity(this.azimuth);
         this.effectiveYield = (this.effectivity - this.systemLosses) * this.parentProps.RegionalSolarYields;
         if (this.isFlatOpposed)
         {
            // average the values of the 2 opposed angles
            double eff = this.effectivity;
            // CalculateEffectivity overwrites this.effectivity, which is why the first value was
            // saved in eff; system losses are the same for both halves.
            this.CalculateEffectivity(this.azimuthOpposed);
            this.effectiveYield = (this.effectiveYield + (this.effectivity - this.systemLosses) * this.parentProps.RegionalSolarYields) / 2;
            this.effectivity = (this.effectivity + eff) / 2;
         }
      }

      /// Calculates the effectivity for the given azimuth
      private void CalculateEffectivity(double azimut)
      {
         this.effectivity = 0.0;

         double slope = Util.RadiansToDegrees(this.slope);
         double azimutDegrees = Util.RadiansToDegrees(azimut);

         // One table step is 10°, so dividing degrees by 10 gives a fractional row and column
         // position.
         double index0 = 0.1 * slope;
         double index1 = 0.1 * azimutDegrees;

         // Start and end indices are clamped to the table, so a 90° slope uses row 9 for both.
         // Positions beyond the edges reuse the edge row or column, and negative slopes truncate
         // toward zero and land on row 0.
         int index0s = Util.Max(0, Util.Min(9, (int)index0));
         int index0e = Util.Max(0, Util.Min(9, index0s + 1));

         int index1s = Util.Max(0, Util.Min(18, (int)index1));
         int index1e = Util.Max(0, Util.Min(18, index1s + 1));

         // Fractional distance between the start and end cells, clamped to 0–1.
         index0 = Util.Max(0.0, Util.Min(1.0, index0 - Util.Round(index0s)));
         index1 = Util.Max(0.0, Util.Min(1.0, index1 - Util.Round(index1s)));

         // Bilinear interpolation, first along azimuth in both rows and then along slope. Example:
         // slope 25° and azimuth 45° give rows 2–3, columns 4–5 and fractions 0.5; f1 = 0.95 + 0.5
         // × (0.93 − 0.95) = 0.94, f2 = 0.96 + 0.5 × (0.94 − 0.96) = 0.95, so effectivity = 0.945.
         double f1 = GetSolarEffectivity(index0s, index1s) + index1 * (GetSolarEffectivity(index0s, index1e) - GetSolarEffectivity(index0s, index1s));
         double f2 = GetSolarEffectivity(index0e, index1s) + index1 * (GetSolarEffectivity(index0e, index1e) - GetSolarEffectivity(index0e, index1s));

         this.effectivity = f1 + index0 * (f2 - f1);
      }

      private void CalculateSystemLosses()
      {

         // Losses are 1 − PerformanceRatio, so a ratio of 0.8 gives 0.2; without a parent they
         // stay 0.
         this.systemLosses = 0.0;

         if (this.parentProps == null)
         {
            return;
         }

         this.systemLosses += 1.0 - this.parentProps.PerformanceRatio;
      }

      private static double GetSolarEffectivity(int i, int j)
      {
         return 0.01 * Util.Round(EffectivityFactors[i, j]);
      }

      #endregion

      #region Operators

      /// <summary>
      /// Two nulls are equal, a null left operand equals nothing else, and all other cases go
      /// through Equals.
      /// </summary>
      public static bool operator ==(PlantSection section1, PlantSection section2)
      {
         if (ReferenceEquals(section1, null) && ReferenceEquals(section2, null))
         {
            return true;
         }
         if (ReferenceEquals(section1, null))
         {
            return false;
         }
         return section1.Equals(section2);
      }

      public static bool operator !=(PlantSection section1, PlantSection section2)
      {
         return !(section1 == section2);
      }

      #endregion

      #region Overrides

      /// <summary>
      /// Determines whether the given object equals the current instance
      /// </summary>
      public override bool Equals(object obj)
      {
         PlantSection other = obj as PlantSection;
         if (ReferenceEquals(other, null))
         {
            return false;
         }
         if (ReferenceEquals(this, other))
         {
            return true;
         }
         // Only geometry and power are compared, each with NearEqual tolerance. Module count, the
         // opposed flag, azimuthOpposed and the derived results are not compared.
         if (!other.Slope.NearEqual(this.Slope) || !other.Azimuth.NearEqual(this.Azimuth))
         {
            return false;
         }
         if (!other.Height.NearEqual(this.Height) || !other.Width.NearEqual(this.Width) || !other.PeakPower.NearEqual(this.PeakPower))
         {
            return false;
         }
         return true;
      }

      /// <summary>
      /// Returns the hash code for the current instance
      /// </summary>
      public override int GetHashCode()
      {
         return this.slope.GetHashCode() ^ this.azimuth.GetHashCode() ^ this.height.GetHashCode() ^ this.width.GetHashCode() ^ this.peakPower.GetHashCode();
      }

      /// <summary>
      /// Converts the current object to a string
      /// </summary>
      public override string ToString()
      {
         // Example: 12 modules of 1.0 × 1.65 m at 250 W give "PlantSection (12x 1.00x1.65m,
         // 250W)".
         return string.Format("PlantSection ({0:##0}x {1:#0.00}x{2:#0.00}m, {3:##00}W)", this.numberOfModules, this.width, this.height, this.peakPower);
      }

      #endregion
   }

   #endregion
}
