/*
 * Measures a window or window construction for the quantity survey in two calls that share state.
 * GetQuantities copies the description, sizes, area and volume from the element into this node's
 * fields. For openings it also appends display lines built from the opening's own size.
 * CreateElementInfo later turns the same fields into one row of seven strings. GetQuantities must
 * therefore run for an element before CreateElementInfo, and an element that matches neither cast
 * leaves the previous element's values in place.
 */
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyUtil;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.BaseInformation;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using Brivelin.PlugIns.QuantitySurvey.Resources;
using System;
using System.Collections.Generic;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;

namespace Foundation
{
    /// <summary>
    /// Represents on building design Window
    /// </summary>
    internal class WindowQuantityElement : QuantityElement, IQuantityNode
    {
        /// <summary>
        /// Starts empty, is written only by the two sizing branches in GetQuantities, and is read
        /// by both methods.
        /// </summary>
        String openingName = String.Empty;

        public WindowQuantityElement(Type type): base(type, typeof(BStory))
        {
            // Uses the CyAEC helper by its full name because ResourceHelper in this file is
            // aliased to the plug-in's own helper.
            name = Brivelin.CyAEC.ResourceHelper.GetString("strWindowSingular");
        }

        public override String LengthExpression { get { return Strings.strWidth; } }
        public override String DepthExpression { get { return ResourceHelper.GetString("strDepth"); } }

        /// <summary>
        /// Reads sizes from either a window or a window construction; info lines are added only
        /// when the element is also a BaseOpening, using its opening width and height rather than
        /// the outer size.
        /// </summary>
        public override void GetQuantities(IBaseObject element)
        {
            // The window cast is tried first; the construction cast runs only when it fails.
            BaseWindow window = element as BaseWindow;

            // Get the properties where they have been defined
            if (window != null)
            {
                openingName = window.ItemDescription;
                length = window.Width;
                height = window.Height;
                depth = window.Depth;
                area = window.GetArea();
                volume = window.GetVolume();
            }
            else
            {
                BaseWindowConstruction windowConstruct = element as BaseWindowConstruction;
                if (windowConstruct != null)
                {
                    openingName = windowConstruct.ItemDescription;
                    length = windowConstruct.Width;
                    height = windowConstruct.Height;
                    depth = windowConstruct.Depth;
                    area = windowConstruct.GetArea();
                    volume = windowConstruct.GetVolume();
                }
            }

            // Checked apart from the branches above. The opening lines therefore use opening.Depth
            // and the opening size, while the row written by CreateElementInfo uses the fields set
            // above.
            if (element is BaseOpening opening)
            {
                double openingWidth = opening.OpeningWidth;
                double openingeight = opening.OpeningHeight;
                double openingDepth = opening.Depth;
                // The displayed area is opening height times opening width, independent of the
                // area field filled from GetArea above.
                double openingArea = opening.OpeningHeight * opening.OpeningWidth;

                // Values go out through plain ToString, in the current culture with no rounding
                // format. For example, OpeningWidth 1.25 and OpeningHeight 2 show an area of 2.5.
                AppendElementInfo(ResourceHelper.GetString("strIdentifier"), openingName);
                AppendElementInfo(ResourceHelper.GetString("strWidth"), openingWidth.ToString(), UnitType.Length);
                AppendElementInfo(ResourceHelper.GetString("strHeight"), openingeight.ToString(), UnitType.Length);
                AppendElementInfo(ResourceHelper.GetString("strDepth"), openingDepth.ToString(), UnitType.Length);
                AppendElementInfo(ResourceHelper.GetString("strArea"), openingArea.ToString(), UnitType.Area);
            }
        }

        /// <summary>
        /// Appends one row to detInfList: position 0 is the type name and 1 the description,
        /// followed by length, height, depth, area and volume, each passed through
        /// CreateUnitFromValue with AddUnit. Rows are read back by position, as in
        /// StoryQuantityInformation's constructor, so this order must stay fixed.
        /// </summary>
        public override void CreateElementInfo(List<AnyBaseInformation> detInfList)
        {
            AnyBaseInformation windowBaseInformation = new AnyBaseInformation();

            windowBaseInformation.FeatureList.Add(Type.Name);
            windowBaseInformation.FeatureList.Add(openingName);
            windowBaseInformation.FeatureList.Add(CreateUnitFromValue(length, UnitType.Length, AddUnit));
            windowBaseInformation.FeatureList.Add(CreateUnitFromValue(height, UnitType.Length, AddUnit));
            windowBaseInformation.FeatureList.Add(CreateUnitFromValue(depth, UnitType.Length, AddUnit));
            windowBaseInformation.FeatureList.Add(CreateUnitFromValue(area, UnitType.Area, AddUnit));
            windowBaseInformation.FeatureList.Add(CreateUnitFromValue(volume, UnitType.Volume, AddUnit));

            detInfList.Add(windowBaseInformation);
        }
    }
}
