using System;

namespace DortaRo.Elements.BarElements
{
    /// <summary>
    /// Bit flags: representation types can be combined with a bitwise OR.
    /// </summary>
    [Flags]
    public enum eBarRepresentationType
    {
        /// <summary>
        /// Eine Projektion der Umriss aus Flächenfrom auf die resultierende Balken Achse
        /// </summary>
        noDetailSolid = 0x01,
        /// <summary>
        /// Bar Element wird an SystemAxis ausgegeben
        /// </summary>                
        systemAxis = 0x02,      
        /// <summary>
        /// Bar Element wird an PlacePosTyp + PlacePosHeightTyp ausgerichtet
        /// </summary>         
        placeAxis = 0x04,         
    };        
}
