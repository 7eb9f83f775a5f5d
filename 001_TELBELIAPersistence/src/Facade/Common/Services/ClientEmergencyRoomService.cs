/*
 * Shows and saves emergency room entries for clients that have a remote record, with the facility
 * taken from the current company. After OK, Edit and AddNew take the same steps: clear SourceDb,
 * stamp with the current user name and save. They differ only in whether the entry already exists
 * or is created for the given date.
 */
using System;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using Transactor = DBMapper.Service.Transactor;

namespace TELBELIA.Persistence.Facade.Common.Services {
    public static class ClientEmergencyRoomService {
        public static string GetLastInfo(ILocalClient client) {
            return ClientEmergencyRoomFacade.GetLastInfo(client, ClientApplicationService.Current.Company.Facility);
        }
        
        public static bool Edit(ILocalClient client, ClientEmergencyRoom room) {
            // Clients without a remote id are refused before the dialog opens; cancelling saves
            // nothing and returns false.
            if (client == null || !client.RemoteId.HasValue) return false;
            var form = new TELBELIA.Persistence.Forms.Cloud.Common.EditClientEmergencyRoomForm(room);
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                room.SourceDb = null;
                ClientEmergencyRoomFacade.ApplyTimestamp(room, ApplicationService.Current.CurrentUserName);
                DBMapper.BaseFacade<ClientEmergencyRoom>.Instance.Save(room);
                return true;
            }
            return false;
        }

        public static bool AddNew(ILocalClient client, DateTime date) {
            if (client == null || !client.RemoteId.HasValue) return false;
            var room = new ClientEmergencyRoom { ClientId = client.RemoteId.Value, Date = date };
            var form = new TELBELIA.Persistence.Forms.Cloud.Common.EditClientEmergencyRoomForm(room);
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                room.SourceDb = null;
                ClientEmergencyRoomFacade.ApplyTimestamp(room, ApplicationService.Current.CurrentUserName);
                DBMapper.BaseFacade<ClientEmergencyRoom>.Instance.Save(room);
                return true;
            }
            return false;
        }

        public static void OpenList(ILocalClient client) {
            // The list opens read-only unless the user holds EDIT_CLIENT_EM_ROOM or SUPER_ADMIN.
            var form = new ClientEmergencyRoomListForm(client, !RemoteUserService.HasRemoteRole("EDIT_CLIENT_EM_ROOM"));
            form.ShowDialog();
        }
    }
}
