/*
 * Holds a display text, an optional content string and a unit for one element row, and turns the
 * unit into its presentation token through the global unit table.
 */
using System;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.QuantitySurvey
{
    public class ElementInfo
    {
        private readonly string _text;
        private readonly string _content;
        private readonly UnitType _unitType;

        public ElementInfo(string text, string content, UnitType unitType)
        {
            _text = text;
            _content = content;
            _unitType = unitType;
        }

        public ElementInfo(string text, string content)
        {
            _text = text;
            _content = content;
            _unitType = Brivelin.CyUtil.UnitType.Default;
        }

        /// <summary>
        /// Only the text is set, so _content stays null and _unitType keeps the enum's zero value.
        /// </summary>
        public ElementInfo(string text)
        {
            _text = text;
        }

        public string Text => _text;

        public string Content => _content;

        /// <summary>
        /// The enum's integer value is the index into GlobalConfig.Units. The Default unit gives an
        /// empty string instead of a table lookup.
        /// </summary>
        public string UnitType => _unitType == Brivelin.CyUtil.UnitType.Default ? String.Empty : GlobalConfig.Units[(int)_unitType].PresentationDescription.Token;
    }
}
