/*
 * Links a local client to a case manager through its remote record: the manager is read from and
 * written to that record's CaseManagerId, so clients without a RemoteId have none.
 */
using System.Windows.Forms;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using TELBELIA.Persistence.Forms.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Common.Services {
    public static class CaseManagerService {
        public static bool SelectForClient(ILocalClient client) {
            // The dialog opens only for clients with a remote id, and true is returned whatever
            // the dialog result.
            if (client.RemoteId.HasValue) {
                var form = new SelectCaseManagerForm(client);
                form.ShowDialog();
                return true;
            }
            return false;
        }

        public static string GetName(ILocalClient client) {
            var manager = GetRemote(client);
            return manager?.Name;
        }

        public static CaseManager GetRemote(ILocalClient client) {
            if (client == null || !client.RemoteId.HasValue) return null;
            var remoteClient = RemoteClientFacade.GetById(client.RemoteId);
            if (remoteClient == null || !remoteClient.CaseManagerId.HasValue) return null;
            return CaseManagerFacade.GetById(remoteClient.CaseManagerId.Value);
        }

        public static bool Save(ILocalClient client, CaseManager caseManager, ref string error) {
            var remoteClient = RemoteClientFacade.GetById(client.RemoteId);
            if (remoteClient != null) {
                // A null caseManager clears the assignment. When no remote client is found,
                // nothing is saved, true is returned and error keeps its incoming value.
                remoteClient.CaseManagerId = caseManager?.CaseManagerId;
                return DBMapper.Service.Transactor.Run(() => DBMapper.BaseFacade<Client>.Instance.Save(remoteClient), out error);
            }
            return true;
        }
    }
}
