/*
 * Declares the billing vocabulary: claim, task, import and service kinds, status values, procedure
 * code strings and a key for grouping service lines. The types here are enums, a class of string
 * constants and a plain struct, with no behavior and no shared state.
 */
using System;
using System.Linq.Expressions;
using DBMapper;
using TELBELIA.DomainModel.Common;

namespace TELBELIA.DomainModel.Billing
{
    public enum ClaimType
    {
        Original = 1,
        Adjustment = 7,
        Void = 8
    }

    public enum MMISTaskType
    {
        Claim = 1,
        Void = 2,
        PA = 3,
        Eligibility = 4,
        View = 5,
        X12Claim = 6,
        X12Void = 7,
    }

    public enum ImportLogType
    {
        Services = 1,
        Remittance = 2,
    }

    public enum EVNENIAGroup
    {
        /// <summary>
        /// With None at -1, a zero-initialized field of this type holds Other, not None.
        /// </summary>
        None = -1,
        Other = 0,
        Vietnamis = 1,
        Nepali = 2,
        Bosnian = 3
    }

   public enum ServiceSubType
    {
        None = 0,
        PCSExtended = 1
    }

    /// <summary>
    /// These are const, so their text is compiled into each caller, and changing one means
    /// rebuilding those callers.
    /// </summary>
    public static class CPT
    {
        public const string None = "";

        public const string EVNENIAPartTime = "S5101";
        public const string EVNENIAFullTime = "S5102";

        public const string PCS15Min = "T1019";
        public const string PCS30Min = "T1021";

        public const string HDM = "S5170";

        public const string SFCG = "T1020";
    }

    public enum MedicaidProviderType
    {
        None = 0,
        SOURCE = 1,
        CCSP = 2,
        PRIVATE = 3,
    }

    public enum ServiceType
    {
        None = 0,

        EVNENIA = 42,
        PCS = 43,
        HDM = 44,

        SFCG = 155,
    }

    public enum ServiceStatus
    {
        Planned = 0,

        Billable = 1,
        Cancelled = 2,
    }

    public enum ServiceEligibilityStatus
    {
        Unknown = 0,
        Active = 1,
        Inactive = 2
    }
    /// <summary>
    /// As a value type with public fields, assigning it copies all three, and default equality
    /// compares Date, Provider and Medicaid field by field.
    /// </summary>
    public struct ServiceLineKey
    {
        public DateTime Date;
        public string Provider;
        public string Medicaid;
    }
}

namespace TELBELIA.DomainModel
{
    public enum CommonUnitType
    {
        Visit = 1,
        Minute30 = 3,
        Minute15 = 4,
    }

    public enum BillingScheduleType
    {
        EVNENIA = 1,
        PCS = 2,
        HDMDelivery = 3,
        HDMBilling = 4,
        SFCG = 5,
    }
}
