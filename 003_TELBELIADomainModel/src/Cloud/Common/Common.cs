/*
 * Contracts for local client records: a read-only view of real, legal and map addresses with
 * phones, an activity entry, and a full client profile, plus eligibility, form, unit, yes/no and
 * TB test enums. ILocalClientWithAddress and ILocalClient both declare ClientId and RemoteId with
 * matching types, so one class can implement both with a single property for each. Nothing here
 * holds state or logic.
 */
using System;
using TELBELIA.DomainModel.Common;

namespace TELBELIA.DomainModel.Cloud.Common
{
    public interface ILocalClientWithAddress
    {
        int ClientId { get; }
        int? RemoteId { get; }

        /// <summary>
        /// Real and Legal fields form two parallel address sets, each with its own county id.
        /// </summary>
        string RealAddress { get; }
        string RealRoom { get; }
        string RealCity { get; }
        string RealState { get; }
        string RealZip { get; }
        int? RealCountyId { get; }

        string MapAddress { get; }

        string LegalAddress { get; }
        string LegalRoom { get; }
        string LegalCity { get; }
        string LegalState { get; }
        string LegalZip { get; }
        int? LegalCountyId { get; }

        string Phone1 { get; }
        string Phone2 { get; }

        string PhoneExt1 { get; }
        string PhoneExt2 { get; }
    }

    public interface ILocalClientActivity
    {
        int ClientId { get; set; }

        bool IsActive { get; set; }
        DateTime Date { get; set; }
    }

    public interface ILocalClient
    {
        int? HospitalId1 { get; set; }
        int? HospitalId2 { get; set; }

        int? SexId { get; set; }
        int? RaceId { get; set; }
        int? MaritalId { get; set; }

        DateTime? DOB { get; set; }
        DateTime? RealDOB { get; set; }

        string FirstName { get; set; }
        string LastName { get; set; }
        string MiddleName { get; set; }

        int? RemoteId { get; set; }

        int ClientId { get; set; }

        string Medicaid { get; set; }

        string SSN { get; set; }

        /// <summary>
        /// FullName has only a getter, so callers cannot assign it through this interface.
        /// </summary>
        string FullName { get; }

        string EligibilityInfo { get; set; }

        EligibilityStatus EligibilityStatus { get; set; }

        ClientPA LastPA { get; set; }
        string PAInfo { get; set; }
        DateTime? ReceivedDate { get; set; }

        bool IsPackageCompleted { get; set; }

        bool IsPackageReceived { get; set; }

        bool IsActiveNow { get; set; }

        string AppliedPackages { get; set; }

        int? DoctorId { get; set; }

        int? PharmacyId { get; set; }

        int? CaseManagerId { get; set; }
    }

    public enum EligibilityStatus
    {
        Unknown = 0,

        IneligibleExpired = 1,
        EligibleExpired = 2,

        Eligible = 3,

        Ineligible = 4,

        /// <summary>
        /// Active and Inactive reuse the values 3 and 4, so Enum.ToString on such a value may
        /// return either alias; compare values, not names.
        /// </summary>
        Active = Eligible,
        Inactive = Ineligible,
    }

    public enum ExpiredFormFieldType
    {
        Expired = 0,

        Due = 1,
    }

    public enum PCSUnitType
    {
        PCS15Min = 1,
        PCS30Min = 2
    }

    public enum LookupYesNo
    {
        /// <summary>
        /// Yes is 1 and No is 2, which leaves the default value 0 unnamed.
        /// </summary>
        Yes = 1,
        No = 2,
    }

    public enum TBTestResult
    {
        NEGATIVE = 0,
        POSITIVE = 1
    }

    public enum TBTestType
    {
        TB = 106,
        ChestXRay = 107
    }
}
