/*
 * Carries the outcome of adding a client: a dialog result, the remote client, its Medicaid and SSN
 * values, an error message and the local client.
 */
using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class AddClientInformation
    {
        public AddClientDialogResult Result { get; set; }

        public Client RemoteClient { get; set; }

        public string Medicaid { get; set; }
        public string SSN { get; set; }

        public string ErrorMessage { get; set; }

        public ILocalClient LocalClient { get; set; }
    }
}
