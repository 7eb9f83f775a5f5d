/*
 * Caches client contacts per remote client id and finds them by Sort position. Get loads a
 * client's contacts once through LoadForClient(client, db) and then serves them from memory until
 * Reset drops that client's entry. The three-argument LoadForClient always reads fresh and falls
 * back to a blank contact. Clients without a RemoteId yield null or an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class ClientContactFacade : BaseFacade<ClientContact>
    {

        /// <summary>
        /// Keyed by RemoteId only; an entry stays until Reset removes it.
        /// </summary>
        static Dictionary<int, List<ClientContact>> all_ = new Dictionary<int, List<ClientContact>>();
        public static void Reset(int clientId)
        {
            all_.Remove(clientId);
        }
        public static ClientContact Get(ILocalClient client, string db, int sort)
        {
            if (client == null || !client.RemoteId.HasValue)
                return null;
            if (!all_.ContainsKey(client.RemoteId.Value))
                all_[client.RemoteId.Value] = LoadForClient(client, db);
            // Null when none of the client's contacts has that Sort.
            return all_[client.RemoteId.Value].FirstOrDefault(f => f.Sort == sort);

        }

        public static ClientContact LoadForClient(ILocalClient client, string db, int sort)
        {
            if (client == null || !client.RemoteId.HasValue)
                return null;
            // Skips the cache; if no contact has that Sort, a new unsaved one tied to the client
            // is returned for callers to fill.
            var item = LoadForClient(client, db).FirstOrDefault(f => f.Sort == sort);
            if (item == null)
            {
                item = new ClientContact();
                item.Sort = sort;
                item.ClientId = client.RemoteId.Value;
            }

            return item;
        }
        public static List<ClientContact> LoadForClient(ILocalClient client, string db)
        {
            if (client == null || !client.RemoteId.HasValue)
                return new List<ClientContact>();

            return Load(new List<int> { client.RemoteId.Value }, db);
        }
        public static void ApplyTimestamp(ClientContact item, string username)
        {
            // An id of zero or less marks an unsaved contact, so create fields are set only then.
            if (item.ClientContactId <= 0)
            {
                item.UserCreate = username;
                item.DateCreate = System.DateTime.Now;
            }
            item.UserUpdate = username;
            item.DateUpdate = System.DateTime.Now;
        }
    }
}
