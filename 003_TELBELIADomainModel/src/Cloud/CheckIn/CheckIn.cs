/*
 * Check-in location kinds and sign direction; a default SignType is Out, value 0.
 */
namespace TELBELIA.DomainModel.Cloud.CheckIn
{
    public enum LocationType
    {
        MelsaTix = 1,
        AsianHope = 2,
        Chinese = 3,
        Bosnian = 4,
        PCS = 5
    }

    public enum SignType
    {
        In = 1,
        Out = 0
    }
}
