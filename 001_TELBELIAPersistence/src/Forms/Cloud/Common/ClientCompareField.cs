using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.Persistence.Forms.Cloud.Common
{
    /// <summary>
    /// One field of a cloud client and of a local client, side by side
    /// </summary>
    public class ClientCompareField
    {
        public delegate void CopyFieldDelegate(Client remote, ILocalClient local);

        public string Field { get; set; }
        public string RemoteValue { get; set; }
        public string LocalValue { get; set; }

        /// <summary>
        /// Copies the cloud value into the local client
        /// </summary>
        public CopyFieldDelegate CopyField { get; set; }

        public bool IsEqual
        {
            get { return (RemoteValue ?? "") == (LocalValue ?? ""); }
        }
    }
}
