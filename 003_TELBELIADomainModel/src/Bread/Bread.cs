/*
 * Names bread clients and payment methods; ClientID values jump from 4 to 10.
 */
namespace TELBELIA.DomainModel.Bread
{
    public enum ClientID
    {
        ForFree = 1,
        KitchenForSenior = 2,
        Retail = 3,
        FirstWholeSaleClient = 4,
        ToKitchen = 10,
    }

    public enum PaymentType
    {
        Cash = 0,
        Check = 1,
        Card = 2
    }
}
