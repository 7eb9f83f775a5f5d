/*
 * Loads enrollment histories onto PCSClientInfo objects in place and exposes a lazily created
 * shared facade with a private query helper. LoadActivities collects the clients' ids and fetches
 * their PCSClientEnroll records in one call, unless the caller passes them. It then groups the
 * records by client, sorted by Date, and assigns each client its list. The single-client overload
 * wraps the client in a list and delegates.
 */
using TELBELIA.DomainModel.Common;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Linq.Expressions;
using DBMapper;

namespace TELBELIA.Persistence.Common
{
    public class PCSClientInfoFacade : BaseFacade<PCSClientInfo>
    {
        private static PCSClientInfoFacade instance_;
        public static PCSClientInfoFacade Instance
        {
            get { return instance_ ?? (instance_ = new PCSClientInfoFacade()); }
        }

        #region Enums

        public enum ActivityFilter
        {
            All,
            Active,
            Inactive
        }

        #endregion

        #region Query

        /// <summary>
        /// Sets SelectOnlyMappedColumns on the caller's query object, which keeps that setting,
        /// then lists through the shared instance.
        /// </summary>
        private static List<PCSClientInfo> GetList(SQLQuery<PCSClientInfo> query)
        {
            query.SelectOnlyMappedColumns = true;
            return Instance.List(query);
        }
        #endregion

        public static void LoadActivities(PCSClientInfo client)
        {
            LoadActivities(new List<PCSClientInfo>() { client });
        }

        /// <summary>
        /// Every client ends with a non-null Activities list; a client with no matching records
        /// gets a new empty list rather than keeping any previous one.
        /// </summary>
        public static void LoadActivities(List<PCSClientInfo> clients, List<PCSClientEnroll> activities = null)
        {
            var clientIds = clients.Select(x => x.ClientId).ToList();

            if (activities == null)
                activities = PCSClientEnrollFacade.GetAll
                    (clientIds: clientIds);

            // A supplied activities list is filtered to these clients first. Example: records for
            // client 5 on day 2 and day 1 and for client 9, with only client 5 requested, yield
            // {5: [day 1, day 2]}.
            var map = activities.
                        Where(x => clientIds.Contains(x.ClientId)).
                        GroupBy(x => x.ClientId).
                        ToDictionary(x => x.Key, x => x.OrderBy(d => d.Date).ToList());
                
            foreach (var client in clients)
            {
                if (map.ContainsKey(client.ClientId))
                    client.Activities = map[client.ClientId];
                else
                    client.Activities = new List<PCSClientEnroll>();
            }
        }
    }
}
