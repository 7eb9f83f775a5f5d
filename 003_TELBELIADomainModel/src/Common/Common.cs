/*
 * Lists the operation kinds recorded for clients, with values skipping 3 and 4, and a report
 * contract whose only member is Preview.
 */
namespace TELBELIA.DomainModel.Common
{
    public enum EVNENIAOperationType
    {
        Enrolled = 1,
        Discharged = 2,
        Refused = 5,
        AcuteCare = 6,
        Death = 7,
        ChangeLevel = 8,
        OnHold = 9,
        OffHold = 10,
        ChangeSchedule = 11,
        SetPartDay = 12,
        SetFullDay = 13,
        ChangeDiagnosis = 14,
        ChangeCCP = 15,
        FollowUp = 16,
        CCSPFollowUp = 17,
        ChangeEVNENIALevel = 18,
        ICD10 = 19,
    }

    public interface IReport
    {
        void Preview();
    }
}
