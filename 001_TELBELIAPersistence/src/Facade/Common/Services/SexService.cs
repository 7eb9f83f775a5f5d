/*
 * Shows and edits a client's sex as a value from the sex lookup list, using only the lookup id on
 * the remote client record. Unlike the marital and race services, there is no fallback to local
 * client fields. A client with no remote record or no value therefore reads as empty.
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
    public static class SexService
    {
        public static bool Edit(ILocalClient client)
        {
            var items = LookupFacade.GetValues(LookupFacade.SexTypeId).ToArray();
            using (var form = new AskItem(items, "LookupValueId", "Value"))
            {
                // The dialog opens with nothing chosen when the remote record lacks a value.
                form.Value = GetRemote(client);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    string error = string.Empty;
                    // Choosing no item saves null.
                    return Save(client, ((LookupValue)form.Value)?.LookupValueId, ref error);
                }
            }
            return false;
        }

        public static string GetName(ILocalClient client)
        {
            LookupValue m = GetRemote(client);
            return m?.Value ?? string.Empty;
        }

        public static string GetAbbreviation(ILocalClient client)
        {
            LookupValue m = GetRemote(client);
            return m?.Abbreviation ?? string.Empty;
        }

        static LookupValue GetRemote(ILocalClient client)
        {
            var remoteClient = RemoteClientFacade.GetById(client.RemoteId, false);
            if (remoteClient == null || remoteClient.Sex == null) return null;
            return LookupFacade.Get(remoteClient.Sex.Value);
        }

        static bool Save(ILocalClient client, int? sexId, ref string error)
        {
            var remoteClient = RemoteClientFacade.GetById(client.RemoteId, false);
            if (remoteClient != null)
            {
                remoteClient.Sex = sexId;
                return Transactor.Run(() => BaseFacade<Client>.Instance.Save(remoteClient), out error);
            }
            // Without a remote record the edit reports success, though nothing is stored.
            return true;
        }
    }
}
