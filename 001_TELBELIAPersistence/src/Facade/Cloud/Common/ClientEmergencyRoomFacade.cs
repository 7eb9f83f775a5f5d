/*
 * Caches emergency-room records per client, keyed by the client's RemoteId, and derives the latest
 * visit from them. GetList fills the cache lazily through LoadList the first time a client is
 * requested. The Reset overloads drop one client or every client, so the next read loads again.
 * ApplyTimestamp stamps the audit fields on an item.
 */
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public partial class ClientEmergencyRoomFacade : BaseFacade<ClientEmergencyRoom>
    {
        /// <summary>
        /// Keyed by RemoteId, so a client without one is never cached.
        /// </summary>
        static Dictionary<int, List<ClientEmergencyRoom>> all_ = new Dictionary<int, List<ClientEmergencyRoom>>();

        public static void Reset(int clientId)
        {
            all_.Remove(clientId);
        }
        public static void Reset()
        {
            all_.Clear();
        }
        public static string GetLastInfo(ILocalClient client, string db)
        {
            var er = GetLast(client, db);
            return er == null ? string.Empty : string.Format("{0} [{1: MM/dd/yyyy}]", er.Hospital, er.Date);
        }
        public static ClientEmergencyRoom GetLast(ILocalClient client, string db)
        {
            List<ClientEmergencyRoom> list = GetList(client, db);
            // OrderBy is stable, so of two visits on the same Date the one later in the list wins;
            // an empty list gives null.
            return list.OrderBy(x => x.Date).LastOrDefault();
        }
        public static List<ClientEmergencyRoom> GetList(ILocalClient client, string db)
        {
            if (client == null || !client.RemoteId.HasValue)
                return new List<ClientEmergencyRoom>();
            if (!all_.ContainsKey(client.RemoteId.Value))
                LoadList(client, db);
            // The key is checked again after loading: if LoadList stored nothing, a new empty list
            // is returned uncached and the next call tries to load again.
            return all_.ContainsKey(client.RemoteId.Value) ? all_[client.RemoteId.Value] : new List<ClientEmergencyRoom>();
        }
        public static void LoadList(ILocalClient client, string db)
        {
            if (client == null || !client.RemoteId.HasValue)
                return;
            LoadList(new List<int>() { client.RemoteId.Value }, db);
        }
        public static void LoadList(IList<ILocalClient> clients, string db)
        {
            List<int> ids = clients.Where(x => x.RemoteId.HasValue).Select(x => x.RemoteId.Value).ToList();
            LoadList(ids, db);
        }

        public static void ApplyTimestamp(ClientEmergencyRoom item, string username)
        {
            // An id of zero or less marks an unsaved item, so only then are the creator and
            // creation time set; the update fields are set every time.
            if (!(item.ClientEmergencyRoomId > 0))
            {
                item.UserCreate = username;
                item.DateCreate = DateTime.Now;
            }
            item.UserUpdate = username;
            item.DateUpdate = DateTime.Now;
        }
    }
}
