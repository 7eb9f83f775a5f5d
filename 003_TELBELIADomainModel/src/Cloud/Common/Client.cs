/*
 * Maps a client row of the central database, with ClientId as identity, and derives a display name
 * from the name fields.
 */
using System;
using DBMapper;

namespace TELBELIA.DomainModel.Cloud.Common
{
    /// <summary>
    /// Client of the central (cloud) database, shared by all departments
    /// </summary>
    public class Client
    {
        public int ClientId { get; set; }

        public string Medicaid { get; set; }
        public string SSNCode { get; set; }

        public string LegalFirstName { get; set; }
        public string LegalLastName { get; set; }
        public string LegalMiddleName { get; set; }

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }

        public DateTime BirthDate { get; set; }

        /// <summary>
        /// Lookup values (telbelia_global.lookupvalue)
        /// </summary>
        public int? Sex { get; set; }
        /// <summary>
        /// Race and Marital, like Sex, may be null; DepartmentClientService copies Sex straight
        /// through but converts these two through LookupFacade.
        /// </summary>
        public int? Race { get; set; }
        public int? Marital { get; set; }

        public string Allergies { get; set; }

        public string EligibilityInfo { get; set; }
        public EligibilityStatus EligibilityStatus { get; set; }

        /// <summary>
        /// Read-only alias that returns the same value as EligibilityStatus.
        /// </summary>
        public EligibilityStatus GetEligibilityStatus { get { return EligibilityStatus; } }

        public string FullName
        {
            // Trim removes only outer spaces: LastName "Doe", FirstName "Ann" and no middle name
            // give "Doe, Ann", but an all-empty name still leaves ",".
            get { return string.Format("{0}, {1} {2}", LastName, FirstName, MiddleName).Trim(); }
        }

        public class ClientMap : BaseMap<Client>
        {
            public ClientMap()
            {
                Table("telbelia_global.client");
                Map(x => x.ClientId).Identity();
                MapAll();
            }
        }
    }

    /// <summary>
    /// Lookup types of telbelia_global.lookupvalue
    /// </summary>
    public enum LookupField
    {
        Sex = 1,
        Marital = 2,
        Race = 3,
    }
}
