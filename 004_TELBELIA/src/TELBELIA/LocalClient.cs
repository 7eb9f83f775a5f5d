/*
 * Defines the department's client record and its dated enrollment or discharge rows, each with a
 * nested BaseMap that ties it to a table: LocalClient to "clients" and LocalClientActivity to
 * "clientactivity". LocalClientMap names only the key, remote id, name, Medicaid, SSN, DOB, sex,
 * race and marital columns, so every other property of LocalClient has no column in it.
 */
using System;
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.DomainModel.Common;

namespace TELBELIA
{
    /// <summary>
    /// Client of the department (local table clients), linked to the cloud client by RemoteId
    /// </summary>
    public class LocalClient : ILocalClient
    {
        public int ClientId { get; set; }
        /// <summary>
        /// Null when the client has no cloud link; MainForm treats only values above zero as
        /// linked.
        /// </summary>
        public int? RemoteId { get; set; }

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string Medicaid { get; set; }
        public string SSN { get; set; }
        public DateTime? DOB { get; set; }
        /// <summary>
        /// Not listed in LocalClientMap, unlike DOB.
        /// </summary>
        public DateTime? RealDOB { get; set; }

        public int? SexId { get; set; }
        /// <summary>
        /// Race and marital status are kept as the Sort of their lookup values
        /// </summary>
        public int? RaceId { get; set; }
        public int? MaritalId { get; set; }

        public int? HospitalId1 { get; set; }
        public int? HospitalId2 { get; set; }
        public int? DoctorId { get; set; }
        public int? PharmacyId { get; set; }
        public int? CaseManagerId { get; set; }

        public string FullName
        {
            // Trim removes spaces only at the ends. For example, LastName "Doe", FirstName "Ann"
            // and no middle name give "Doe, Ann " before trimming and "Doe, Ann" after it. If all
            // three names are null, the result is ",".
            get { return string.Format("{0}, {1} {2}", LastName, FirstName, MiddleName).Trim(); }
        }

        // filled by LocalClientListFilter
        public string EligibilityInfo { get; set; }
        /// <summary>
        /// None of these has a column in LocalClientMap, so on a loaded record they stay null, the
        /// enum default or false until something sets them.
        /// </summary>
        public EligibilityStatus EligibilityStatus { get; set; }
        public ClientPA LastPA { get; set; }
        public string PAInfo { get; set; }
        public DateTime? ReceivedDate { get; set; }
        public bool IsPackageCompleted { get; set; }
        public bool IsPackageReceived { get; set; }
        public bool IsActiveNow { get; set; }
        public string AppliedPackages { get; set; }

        public class LocalClientMap : BaseMap<LocalClient>
        {
            public LocalClientMap()
            {
                Table("clients");
                // The key property ClientId is stored in the column "id" and marked as identity.
                Map(x => x.ClientId).Column("id").Identity();
                Map(x => x.RemoteId).Column("remoteId");
                Map(x => x.FirstName, x => x.LastName, x => x.MiddleName, x => x.Medicaid, x => x.SSN, x => x.DOB,
                    x => x.SexId, x => x.RaceId, x => x.MaritalId);
            }
        }
    }

    /// <summary>
    /// Enrollment (active) or discharge (inactive) of a local client on a date
    /// </summary>
    public class LocalClientActivity : ILocalClientActivity
    {
        public int ClientActivityId { get; set; }
        public int ClientId { get; set; }
        public bool IsActive { get; set; }
        public DateTime Date { get; set; }

        public class LocalClientActivityMap : BaseMap<LocalClientActivity>
        {
            public LocalClientActivityMap()
            {
                Table("clientactivity");
                Map(x => x.ClientActivityId).Identity();
                Map(x => x.ClientId, x => x.IsActive, x => x.Date);
            }
        }
    }
}
