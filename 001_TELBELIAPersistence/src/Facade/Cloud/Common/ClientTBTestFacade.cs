/*
 * Caches TB test records per client RemoteId, fills the cache lazily through LoadList from
 * GetList, and drops entries through Reset. Tests are grouped by Date. GetLastInfo lists every
 * test of the most recent date, while GetLast picks one of them by creation time. ApplyTimestamp
 * sets the audit fields on an item.
 */
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public partial class ClientTBTestFacade : BaseFacade<ClientTBTest>
    {
        static Dictionary<int, List<ClientTBTest>> all_ = new Dictionary<int, List<ClientTBTest>>();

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
            List<ClientTBTest> list = GetList(client, db);
            // Example: tests with Info A and B on the latest date give "MM/dd/yyyy A,B", with that
            // date filled in; an empty list gives an empty string.
            var g = list.GroupBy(x => x.Date).OrderBy(x => x.Key).LastOrDefault();
            if (g == null)
                return string.Empty;
            else
                return string.Format("{0:MM/dd/yyyy} {1}", g.Key, string.Join(",", g.Select(x=>x.Info)));
        }
        public static ClientTBTest GetLast(ILocalClient client, string db)
        {
            List<ClientTBTest> list = GetList(client, db);
            var g = list.GroupBy(x => x.Date).OrderBy(x => x.Key).LastOrDefault();
            if (g == null)
                return null;
            else
                return g.OrderBy(d => d.DateCreate).Last();
        }
        public static List<ClientTBTest> GetList(ILocalClient client, string db)
        {
            if (client == null || !client.RemoteId.HasValue)
                return new List<ClientTBTest>();
            if (!all_.ContainsKey(client.RemoteId.Value))
                LoadList(client, db);
            // Checked again after loading; when nothing was stored for the client, an uncached
            // empty list comes back.
            return all_.ContainsKey(client.RemoteId.Value) ? all_[client.RemoteId.Value] : new List<ClientTBTest>();
        }
        public static void LoadList(ILocalClient client, string db)
        {
            if (client == null || !client.RemoteId.HasValue)
                return;
            LoadList( new List<int>() { client.RemoteId.Value}, db);
        }
        public static void LoadList(IList<ILocalClient> clients, string db)
        {
            List<int> ids = clients.Where(x => x.RemoteId.HasValue).Select(x => x.RemoteId.Value).ToList();
            LoadList(ids, db);
        }
        public static void ApplyTimestamp(ClientTBTest item, string username)
        {
            // A zero or negative id means a new record, so creator and creation time are set only
            // then.
            if (!(item.ClientTBTestId > 0))
            {
                item.UserCreate = username;
                item.DateCreate = DateTime.Now;
            }
            item.UserUpdate = username;
            item.DateUpdate = DateTime.Now;
        }
    }
}
