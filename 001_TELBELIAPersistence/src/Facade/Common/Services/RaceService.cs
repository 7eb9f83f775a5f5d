/*
 * Shows and edits a client's race as a value from the race lookup list. Reads take the lookup id
 * on the remote client record first and fall back to the local RaceId. Writes go to the remote
 * record only and run through Transactor.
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
    public static class RaceService
    {
        public static bool Edit(ILocalClient client)
        {
            var items = LookupFacade.GetValues(LookupFacade.RaceTypeId).ToArray();
            using (var form = new AskItem(items, "LookupValueId", "Value"))
            {
                form.Value = Get(client);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    string error = string.Empty;
                    // If the form returns no item, null is saved and the race is cleared on the
                    // remote record.
                    return Save(client, ((LookupValue)form.Value)?.LookupValueId, ref error);
                }
            }
            return false;
        }

        public static string GetName(ILocalClient client)
        {
            LookupValue m = Get(client);
            // Returns an empty string when neither source gives a value.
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
            if (client?.RaceId == null) return null;
            // The local RaceId is compared with each lookup value's Sort, whereas the remote Race
            // field is looked up as a LookupValueId.
            return LookupFacade.GetValues(LookupFacade.RaceTypeId).FirstOrDefault(x => x.Sort == client.RaceId);
        }

        static LookupValue GetRemote(ILocalClient client)
        {
            var remoteClient = RemoteClientFacade.GetById(client.RemoteId, false);
            if (remoteClient == null || remoteClient.Race == null) return null;
            return LookupFacade.Get(remoteClient.Race.Value);
        }

        static bool Save(ILocalClient client, int? raceId, ref string error)
        {
            var remoteClient = RemoteClientFacade.GetById(client.RemoteId, false);
            if (remoteClient != null)
            {
                remoteClient.Race = raceId;
                return Transactor.Run(() => BaseFacade<Client>.Instance.Save(remoteClient), out error);
            }
            // No remote record means no write and a true result. The local RaceId is never changed
            // here.
            return true;
        }
    }
}
