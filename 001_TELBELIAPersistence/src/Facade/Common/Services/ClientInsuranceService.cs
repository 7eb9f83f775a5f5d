/*
 * Gets and edits the insurance of a client with a remote record, for the current company's
 * facility.
 */
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using TELBELIA.Persistence.Forms.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Common.Services {
    public static class ClientInsuranceService {
        public static ClientInsurance Get(ILocalClient client) {
            return ClientInsuranceFacade.Get(client, ClientApplicationService.Current.Company.Facility);
        }

        public static bool Edit(ILocalClient client) {
            if (!client.RemoteId.HasValue) return false;
            // A missing insurance is replaced by a new one bound to the remote client id. Saving
            // happens only after OK, through ClientInsuranceFacade.Save with the current user
            // name.
            var insurance = Get(client) ?? new ClientInsurance { ClientId = client.RemoteId.Value };
            var form = new EditClientInsuranceForm(insurance);
            if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK) return false;
            ClientInsuranceFacade.Save(insurance, client, ApplicationService.Current.CurrentUserName);
            return true;
        }
    }
}
