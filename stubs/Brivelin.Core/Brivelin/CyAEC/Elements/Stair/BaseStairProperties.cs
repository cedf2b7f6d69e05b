// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements.Stair
{
    /// <summary>The properties of a stair: its input polygon, type, size and steps.</summary>
    [Serializable]
    public class BaseStairProperties : BaseProperties
    {
        public BaseStairProperties(Type objectType) : base(objectType)
        {
            StairWidth = 1.0;
            StairHeight = 2.75;
            Headway = 2;
        }

        public BaseStairProperties(Type objectType, int index) : this(objectType)
        {
        }

        /// <summary>The points the user gave, as the line that InputMode names.</summary>
        public Poly3 InputPolygon { get; set; }
        public eStairSide InputMode { get; set; }
        public eStairType StairType { get; set; }
        /// <summary>Whether the stair may run from one story's level to another's.</summary>
        public bool LevelChangeable { get; set; }
        public double LevelStart { get; set; }
        public double StairWidth { get; set; }
        public double StairHeight { get; set; }
        public double StairLength { get; set; }
        public int StairSteps { get; set; }
        public double StepHeight { get; set; }
        public double Going { get; set; }
        /// <summary>Whether the stair cuts an opening into the ceiling above it.</summary>
        public bool StairAperture { get; set; }
        /// <summary>The headway above the steps, in the number of steps the opening reaches back.</summary>
        public double Headway { get; set; }

        /// <summary>A copy; the input polygon and the handrails are copied too.</summary>
        public override object Clone()
        {
            BaseStairProperties copy = (BaseStairProperties)base.Clone();
            if (InputPolygon != null)
                copy.InputPolygon = new Poly3(InputPolygon);
            copy.HandrailLeft = new StairHandrail { CreateHandrail = HandrailLeft.CreateHandrail };
            copy.HandrailRight = new StairHandrail { CreateHandrail = HandrailRight.CreateHandrail };
            return copy;
        }

        public virtual eReplacementViewType ReplacementViewType { get; set; }

        /// <summary>The least run between a landing and the next one.</summary>
        public virtual double MinDistanceToNextLanding { get; set; }

        /// <summary>The level the stair ends at.</summary>
        public virtual double LevelEnd { get; set; }

        public virtual StairHandrail HandrailLeft { get; private set; } = new StairHandrail();

        public virtual StairHandrail HandrailRight { get; private set; } = new StairHandrail();

        public bool ReadDefaults(Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs eventArgs)
        {
        	Brivelin.CyUtil.Configuration.CyConfigCategory category = eventArgs.ConfigCategory;
        	if (category == null)
        		return false;
        	ReplacementViewType = category.GetValue("ReplacementViewType", ReplacementViewType);
        	return true;
        }
    }
}
