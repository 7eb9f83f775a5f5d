/*
 * Employee filters, file sections and chart requirement states; encryption and compression both
 * put None at 0, so an unset value defaults to None.
 */
namespace TELBELIA.DomainModel.Personal
{
    public enum CommonEmployeeFilterType
    {
        Applicant = 1,
        Employee = 2,
        Discharged = 3,
        Active = 4,
        HandPunch = 5,
    }

    public enum FileSection
    {
        EmployeeChart = 1
    }

    public enum ChartItemRequiredStatus
    {
        Default = 0,
        Required = 1,
        Optional = 2
    }

    public enum EncryptionType
    {
        None = 0,
        PersonalCrypt = 1
    }

    public enum CompressionType
    {
        None = 0,
        GZip = 1
    }
}
