/*
 * Hand punch locations; values 1 to 3 match the check-in LocationType.
 */
namespace TELBELIA.DomainModel.Cloud.HandPunch
{
    public enum LocationType
    {
        MelsaTix = 1,

        AsianHope = 2,

        Chinese = 3
    }
}
