/*
 * Nurse visit stages in order; a default value is Initial, 0.
 */
namespace TELBELIA.DomainModel.Cloud.PCS
{
    public enum NurseVisitStatus
    {
        Initial = 0,
        Editing = 1,
        Completed = 2,
        Closed = 3
    }
}
