using System;
using System.Collections.Generic;
using System.Drawing;

namespace Brivelin.CyCatalog.Addresses
{
    /// <summary>
    /// Beschreibt einen Katalogeintrag.
    /// </summary>
    public class AddressData
    {
        private string company;
        private string firstName;
        private string name;
        private string postalCode;
        private string town;
        private string address;
        private string phone;
        private string fax;
        private string email;
        /// <summary>
        /// Per its summary, entries are state abbreviations naming the areas served.
        /// </summary>
        private System.Collections.Generic.List<string> workingRadius;
        private System.Drawing.Image logo;
        private BusinessSegmentInfo businessesInfo;
        private string url;
        private WorkingStatus workingStatus;
        private string jobTitle;
        private string comment;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AddressData()
        {
            company = string.Empty;
            firstName = string.Empty;
            name = string.Empty;
            postalCode = string.Empty;
            town = string.Empty;
            address = string.Empty;
            phone = string.Empty;
            fax = string.Empty;
            email = string.Empty;
            workingRadius = new List<string>();
            logo = null;
            // Every field except logo starts non-null, which GetHashCode relies on; assigning null
            // to a string property or BusinessesInfo makes GetHashCode throw.
            businessesInfo = new BusinessSegmentInfo();
            url = string.Empty;
            jobTitle = string.Empty;
            comment = string.Empty;
        }
        #region Properties        

        /// <summary>
        /// Gibt/setzt den Firmennamen
        /// </summary>
        public string Company
        {
            get { return company; }
            set { company = value; }
        }

        /// <summary>
        /// Gibt/setzt den Nachnamen.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gibt/setzt den Vornamen.
        /// </summary>
        public string FirstName
        {
            get { return firstName; }
            set { firstName = value; }
        }

        /// <summary>
        /// Gibt/setzt einen Arbeitsbereich Collection Array. Der Name der einzelnen ListenObjecte entsprechen den Bundeslandkürzeln.
        /// </summary>
        public System.Collections.Generic.List<string> WorkingRadius
        {
            get { return workingRadius; }
            set { workingRadius = value; }
        }

        /// <summary>
        /// Gibt/setzt die Postleitzahl.
        /// </summary>
        public string PostalCode
        {
            get { return postalCode; }
            set { postalCode = value; }
        }

        /// <summary>
        /// Gibt/setzt den Ort.
        /// </summary>
        public string Town
        {
            get { return town; }
            set { town = value; }
        }

        /// <summary>
        /// Gibt/setzt die Addresse.
        /// </summary>
        public string Address
        {
            get { return address; }
            set { address = value; }
        }

        /// <summary>
        /// Gibt/setzt die Telefonnummer.
        /// </summary>
        public string Phone
        {
            get { return phone; }
            set { phone = value; }
        }

        /// <summary>
        /// Gibt/setzt die Faxnummer.
        /// </summary>
        public string Fax
        {
            get { return fax; }
            set { fax = value; }
        }

        /// <summary>
        /// Gibt/setzt die Email.
        /// </summary>
        public string EMail
        {
            get { return email; }
            set { email = value; }
        }

        /// <summary>
        /// Gibt/setzt die Firmenansicht.
        /// </summary>
        public System.Drawing.Image Logo
        {
            get { return logo; }
            set { logo = value; }
        }

        /// <summary>
        /// Gibt/setzt die Branchenangaben.
        /// </summary>
        public BusinessSegmentInfo BusinessesInfo
        {
            get { return businessesInfo; }
            set { businessesInfo = value; }
        }
        
        /// <summary>
        /// Gibt/setzt die Internetadresse.
        /// </summary>
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        
        /// <summary>
        /// Gibt/setzt den Kommentar.
        /// </summary>
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        /// <summary>
        /// Gibt/setzt den Jobtitel.
        /// </summary>
        public string JobTitle
        {
            get { return jobTitle; }
            set { jobTitle = value; }
        }

        /// <summary>
        /// Gibt/setzt den Arbeitsstatus.
        /// </summary>
        public WorkingStatus WorkingStatus
        {
            get { return workingStatus; }
            set { workingStatus = value; }
        }

        #endregion  // Properties   

        #region overrides
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <returns>True if the specified object  is equal to the current object; otherwise, false. </returns>
        public override bool Equals(System.Object obj)
        {
            // Wenn das Objekt kein AddressData ist,
            // dann false zurückliefern
            AddressData objAddress = obj as AddressData;

            if (objAddress == null)
            {
                return false;
            }

            // Name and postalCode are not compared, so entries that differ only in surname or
            // postal code are equal. WorkingRadius and Logo are compared by reference, so equal
            // contents in separate lists or images do not match.
            return (company == objAddress.company) &&
                   (firstName == objAddress.firstName) &&
                   (town == objAddress.town) &&
                   (address == objAddress.address) &&
                   (phone == objAddress.phone) &&
                   (fax == objAddress.fax) &&
                   (email == objAddress.email) &&
                   (workingRadius == objAddress.workingRadius) &&
                   (logo == objAddress.logo) &&
                   (businessesInfo.Equals(objAddress.businessesInfo)) &&
                   (url == objAddress.url) &&
                   (workingStatus == objAddress.workingStatus) &&
                   (jobTitle == objAddress.jobTitle) &&
                   (comment == objAddress.comment);
        }

        /// <summary>
        /// Gets the hashcode.
        /// </summary>
        /// <returns>The generated hashcode.</returns>
        public override int GetHashCode()
        {
            // XOR of the fields used in Equals, keeping equal objects on equal hashes. Because the
            // values are mutable, changing a field while the object is in a hash set or dictionary
            // key loses it there.
            return
                company.GetHashCode() ^
                firstName.GetHashCode() ^
                town.GetHashCode() ^
                address.GetHashCode() ^
                phone.GetHashCode() ^
                fax.GetHashCode() ^
                email.GetHashCode() ^
                workingRadius.GetHashCode() ^
                (logo != null ? logo.GetHashCode() : 0) ^
                businessesInfo.GetHashCode() ^
                url.GetHashCode() ^
                workingStatus.GetHashCode() ^
                jobTitle.GetHashCode() ^
                comment.GetHashCode();
        }

        /// <summary>
        /// Vergleicht 2 Objekte.
        /// </summary>
        /// <param name="left">Ein AdressCatalogEntry.</param>
        /// <param name="right">Ein AdressCatalogEntry.</param>
        /// <returns>Gibt zurück, ob die beiden Objekte gleich sind.</returns>
        public static bool operator ==(AddressData left, AddressData right)
        {
            // The reference check handles two nulls and self-comparison before the null test; the
            // object casts avoid calling this operator recursively.
            if (object.ReferenceEquals(left, right))
            {
                return true;
            }
            if (((object)left == null) || ((object)right == null))
            {
                return false;
            }
            return left.Equals(right);
        }

        /// <summary>
        /// Vergleicht 2 Objekte.
        /// </summary>
        /// <param name="left">Ein AdressCatalogEntry.</param>
        /// <param name="right">Ein AdressCatalogEntry.</param>
        /// <returns>Gibt zurück, ob die beiden Objekte verschieden sind.</returns>
        public static bool operator !=(AddressData left, AddressData right)
        {
            return !(left == right);
        } 
        #endregion
    }
}
