using System.Collections.Generic;

namespace Brivelin.CyCatalog.Addresses
{
    /// <summary>
    /// Beschreibt einen Adressfilter.
    /// </summary>
    public class AddressDataFilter
    {
        private System.Collections.Generic.List<string> federalStates;
        private string[] postalCodeRange;
        private BusinessSegmentInfo businessFilter;
        private string name;
        private PostalCodeSearchOptions postalCodeSearchOptions;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AddressDataFilter()
        {
            federalStates = new List<string>();
            // By default the range covers every five-digit code, so an unset bound excludes
            // nothing.
            postalCodeRange = new string[2] { "00000", "99999" };
            businessFilter = new BusinessSegmentInfo();
        }

        /// <summary>
        /// In welchen Bundesländern haben die gefilterten Katalogeinträge ihren Standort?
        /// </summary>
        public List<string> FederaleStates
        {
            get { return federalStates; }
            set { federalStates = value; }
        }

        /// <summary>
        /// Die niedrigste passende Postleitzahl.
        /// </summary>
        public string PostalCodeMin
        {
            get { return postalCodeRange[0]; }
            set
            {
                // Shorter values are left-padded with zeros to five characters, e.g. "123" becomes
                // "00123", so codes compare correctly as strings; longer values are kept
                // unchanged, and null throws.
                postalCodeRange[0] = value;
                while (postalCodeRange[0].Length < 5)
                {
                    postalCodeRange[0] = postalCodeRange[0].Insert(0, "0");
                }
            }
        }

        /// <summary>
        /// Die höchste passende Postleitzahl.
        /// </summary>
        public string PostalCodeMax
        {
            get { return postalCodeRange[1]; }
            set
            {
                postalCodeRange[1] = value;
                while (postalCodeRange[1].Length < 5)
                {
                    postalCodeRange[1] = postalCodeRange[1].Insert(0, "0");
                }
            }
        }

        /// <summary>
        /// Welche Branchen sollen die gefilterten Katalogeinträge aufweisen.
        /// </summary>
        public BusinessSegmentInfo BusinessFilter
        {
            get { return businessFilter; }
            set { businessFilter = value; }
        }

        /// <summary>
        /// Sollen nur Katalogeinträge betrachtet werden, deren Name an der angegebenen Stelle diese Zeichenkette aufweist?
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Die einzuhaltenden Postleitzahloptionen.
        /// </summary>
        public PostalCodeSearchOptions PostalCodeSearchOptions
        {
            get { return postalCodeSearchOptions; }
            set { postalCodeSearchOptions = value; }
        }
    }
}
