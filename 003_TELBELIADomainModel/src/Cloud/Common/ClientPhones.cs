/*
 * Two phone numbers for a client, each with its own extension string.
 */
namespace TELBELIA.DomainModel.Cloud.Common
{
    public class ClientPhones
    {
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string PhoneExt1 { get; set; }
        public string PhoneExt2 { get; set; }
    }
}
