/*
 * These enums repeat values from other namespaces: ServiceType matches 42 to 44 and TBTestResult
 * matches 0 and 1, but they are separate types and need explicit casts. The plan line values are
 * not contiguous.
 */
namespace TELBELIA.DomainModel.LocalCloud
{
    public enum LockInProviderType
    {
        Private = 47,
        Source = 45,
        CCSP = 46
    }

    public enum ServiceType
    {
        EVNENIA = 42,
        PCS = 43,
        HDM = 44,
    }

    public enum TBTestResult
    {
        NEGATIVE = 0,
        POSITIVE = 1
    }

    public enum ClientServicePlanLineType
    {
        OncePerMonth = 73,
        TwicePerMonth = 74,
        FirstWeek = 75,
        LastWeek = 76,
        FirstAndThirdWeek = 77,
        SecondAndFourthWeek = 78,

        ThricePerMonth = 104,

        BirthdayParty = 105,

        MonthlyLimit = 108,

        WeeklyMinimum = 119,

        WeeklyMaximum = 120,

        FourPerMonth = 121,

        AnyDayAtFirstWeek = 122,
    }
}
