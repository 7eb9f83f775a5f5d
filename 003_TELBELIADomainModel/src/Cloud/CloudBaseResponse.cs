/*
 * Result of a cloud call: a success flag plus the raw response text.
 */
namespace TELBELIA.DomainModel.Cloud
{
    public class CloudBaseResponse
    {
        public bool Ok { get; set; }
        public string Response { get; set; }
    }
}
