/*
 * Shows and edits a client's marital status as a value from the marital lookup list. Reads prefer
 * the lookup id on the remote client record and fall back to the local client's MaritalId. Writes
 * go to the remote record only and run through Transactor.
 */
using DBMapper;
using DBMapper.Service;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;
using LookupValue = TELBELIA.DomainModel.LocalCloud.LookupValue;
using System.Linq;
using System.Windows.Forms;
using Utils.Dialog;

namespace TELBELIA.Persistence.Facade.Common.Services
{
    public static class MaritalService
    {
        public static bool Edit(ILocalClient client)
        {
            var items = LookupFacade.GetValues(LookupFacade.MaritalTypeId).ToArray();
            using (var form = new AskItem(items, "LookupValueId", "Value"))
            {
                form.Value = Get(client);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    string error = string.Empty;
                    // If the form returns no item, null is saved and the status is cleared on the
                    // remote record.
                    return Save(client, ((LookupValue)form.Value)?.LookupValueId, ref error);
                }
            }
            return false;
        }

        public static string GetName(ILocalClient client)
        {
            LookupValue m = Get(client);
            // Returns an empty string when neither source yields a value.
            return m?.Value ?? string.Empty;
        }

        public static string GetAbbreviation(ILocalClient client)
        {
            LookupValue m = Get(client);
            return m?.Abbreviation ?? string.Empty;
        }

        static LookupValue Get(ILocalClient client)
        {
            return GetRemote(client) ?? GetLocal(client);
        }

        static LookupValue GetLocal(ILocalClient client)
        {
            if (client?.MaritalId == null) return null;
            // The local MaritalId is matched against each lookup value's Sort, while the remote
            // Marital field is looked up as a LookupValueId.
            return LookupFacade.GetValues(LookupFacade.MaritalTypeId).FirstOrDefault(x => x.Sort == client.MaritalId);
        }

        static LookupValue GetRemote(ILocalClient client)
        {
            var remoteClient = RemoteClientFacade.GetById(client.RemoteId, false);
            if (remoteClient == null || remoteClient.Marital == null) return null;
            return LookupFacade.Get(remoteClient.Marital.Value);
        }

        static bool Save(ILocalClient client, int? MaritalId, ref string error)
        {
            var remoteClient = RemoteClientFacade.GetById(client.RemoteId, false);
            if (remoteClient != null)
            {
                remoteClient.Marital = MaritalId;
                return Transactor.Run(() => BaseFacade<Client>.Instance.Save(remoteClient), out error);
            }
            // Without a remote record nothing is saved, the local MaritalId is left unchanged, and
            // true is returned.
            return true;
        }
    }
}
