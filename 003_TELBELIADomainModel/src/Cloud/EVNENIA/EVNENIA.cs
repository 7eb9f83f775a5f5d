/*
 * Form kinds plus mobility options, whose values are distinct powers of two, so several can be
 * combined with bitwise OR.
 */
namespace TELBELIA.DomainModel.Cloud.EVNENIA
{
    public enum SOFType
    {
        New = 1,
        Renewal = 2,
        Change = 3,
    }

    public enum SOFMobilityType
    {
        None = 0,

        Ambulatory = 1,
        WC = 2, 
        ElectricWheelchair = 4,
        WheelchairTransferavble = 8,
        OversizedWheelchair = 16,
        Stretcher = 32,
        Escort = 64
    }

}
