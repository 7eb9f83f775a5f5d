/*
 * Four employee filter kinds with fixed integer values one through four.
 */
namespace Employees.DataModel
{
    public enum EmployeeFilterType
    {
        Applicant = 1,
        Enrolled = 2,
        Discharged = 3,
        Active = 4,
    }
}
