using TELBELIA.DomainModel.Cloud;

namespace TELBELIA.DomainModel.Transport
{
    /// <summary>
    /// unencrypted request to run robot
    /// </summary>
    public class RobotRequest : CloudBaseRequest
    {
        /// <summary>
        /// '09/26/2014'
        /// </summary>
        public string date { get; set; }

        /// <summary>
        /// unique user id (NOT client id!)
        /// </summary>
        public string uid { get; set; }


    }
}
