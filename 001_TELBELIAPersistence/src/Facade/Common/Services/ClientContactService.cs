/*
 * Reads and edits a client's contacts, kept per remote client, facility and sort position and
 * guarded by the EDIT_CLIENT_CONTACTS role.
 */
using System.Windows.Forms;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using TELBELIA.Persistence.Forms.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Common.Services {
    public static class ClientContactService {
        public static ClientContact Get(ILocalClient client, int sort) {
            return ClientContactFacade.Get(client, ClientApplicationService.Current.Company.Facility, sort);
        }

        public static bool EditContact(ILocalClient client, int sort) {
            // The role check comes before the RemoteId check, so users without the role see the
            // message even for clients with no remote record.
            if (!RemoteUserService.HasRemoteRole("EDIT_CLIENT_CONTACTS")) {
                MessageBox.Show(
                    "You need 'Edit Client's Emergency Contacts' permission for edit this information.\nAsk administrator to set this permission for you on our Web Portal",
                    "Access Denied");
                return false;
            }
            if (!client.RemoteId.HasValue) return false;
            // When no contact exists at this sort position, a new one is built for it. After OK,
            // SourceDb is cleared, the timestamp applied, the contact saved and
            // ClientContactFacade reset for that client.
            var contact = Get(client, sort) ?? new ClientContact {Sort = sort, ClientId = client.RemoteId.Value};
            var form = new EditContactForm(contact);
            if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK) return false;
            contact.SourceDb = null;
            ClientContactFacade.ApplyTimestamp(contact, ApplicationService.Current.CurrentUserName);
            DBMapper.BaseFacade<ClientContact>.Instance.Save(contact);
            ClientContactFacade.Reset(client.RemoteId.Value);
            return true;
        }
    }
}
