/*
 * Attaches activity and operation histories to client objects in place. Each batch loader collects
 * the clients' ClientId values and fetches matching records in one call, unless the caller passes
 * them. It then groups the records by client, sorts each group by Date and gives every client a
 * list, which is empty when nothing matched. Operation loading also builds LockIn and
 * LockInProvider entries from ICD and lock-in provider rows found through each client's RemoteId.
 * Those built entries replace any stored ones of those kinds. The single-client overloads wrap the
 * client in a one-element list and delegate.
 */
using TELBELIA.DomainModel.Common;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Linq.Expressions;
using DBMapper;
using TELBELIA.Persistence.Facade.Cloud.Common;

namespace TELBELIA.Persistence.Common
{
    public class EVNENIAClientInfoFacade : BaseFacade<EVNENIAClientInfo>
    {
        /// <summary>
        /// Backing field for Instance; the facade is created on the first read and the same object
        /// is returned afterwards.
        /// </summary>
        private static EVNENIAClientInfoFacade instance_;
        public static EVNENIAClientInfoFacade Instance
        {
            get { return instance_ ?? (instance_ = new EVNENIAClientInfoFacade()); }
        }

        #region Enums

        public enum ActivityFilter
        {
            All,
            Active,
            Inactive
        }

        #endregion

        public static void LoadActivities(EVNENIAClientInfo client)
        {
            LoadActivities(new List<EVNENIAClientInfo>() { client });
        }
        public static void LoadOperations(EVNENIAClientInfo client, List<EVNENIAOperationType> operations = null)
        {
            LoadOperations(new List<EVNENIAClientInfo>() { client }, operations);
        }

        /// <summary>
        /// Every client ends with a non-null Activities list in ascending Date order. A supplied
        /// activities list is filtered to these clients' ids first, so a list covering more clients
        /// can be shared across calls. If the same client object appears twice, it is simply
        /// assigned twice.
        /// </summary>
        public static void LoadActivities(List<EVNENIAClientInfo> clients, List<EVNENIAClientActivity> activities = null)
        {
            var clientIds = clients.Select(x => x.ClientId).ToList();

            if (activities == null)
                activities = EVNENIAClientActivityFacade.GetAll
                    (clientIds: clientIds);

            // Example: records for client 5 on day 2 and day 1 and for client 7 on day 3 become
            // {5: [day 1, day 2], 7: [day 3]}; ids not in clientIds are dropped before grouping.
            var map = activities.
                        Where(x => clientIds.Contains(x.ClientId)).
                        GroupBy(x => x.ClientId).
                        ToDictionary(x => x.Key, x => x.OrderBy(d => d.Date).ToList());
                
            foreach (var client in clients)
            {
                if (map.ContainsKey(client.ClientId))
                    client.Activities = map[client.ClientId];
                else
                    client.Activities = new List<EVNENIAClientActivity>();
            }
        }
        /// <summary>
        /// When operations is null, the filter becomes every EVNENIAOperationType value except
        /// Activate, Deactivate and LockOut; a caller-supplied list is used as given.
        /// </summary>
        public static void LoadOperations(List<EVNENIAClientInfo> clients, List<EVNENIAOperationType> operations = null)
        {
            if(operations == null)
            {
                operations = new List<EVNENIAOperationType>();
                foreach (EVNENIAOperationType value in Enum.GetValues(typeof(EVNENIAOperationType)))
                    switch(value)
                    {
                        case EVNENIAOperationType.Activate:
                        case EVNENIAOperationType.Deactivate:
                        case EVNENIAOperationType.LockOut:
                            continue;
                        default:
                            operations.Add(value);
                            break;
                    }
            }
            var clientIds = clients.Select(x => x.ClientId).ToList();

            // Fetched operations are grouped per client, and each group is sorted by Date so the
            // per-client lists start in chronological order.
            var map = EVNENIAClientOperationFacade.GetList(clientIds, operations).
                GroupBy(x => x.ClientId).
                ToDictionary(x => x.Key, x => x.OrderBy(d => d.Date).ToList());

            // Schedules are loaded once for all fetched operations of the whole batch rather than
            // once per client.
            EVNENIAClientScheduleFacade.Load(map.SelectMany(x => x.Value).ToList());

            // Distinct RemoteId values of the clients that have one; both remote lookups below are
            // keyed by these ids.
            var groupIds = clients.Where(x => x.RemoteId.HasValue).Select(x => x.RemoteId.Value).Distinct().ToList();
            var icds = ClientICDFacade.Load(null, groupIds);
            var lockInProviders = ClientLockInProviderFacade.Load(null, groupIds);

            foreach (var client in clients)
            {
                // Stored LockIn and LockInProvider operations are removed, so those kinds come
                // only from the remote rows merged below; a client without RemoteId therefore ends
                // with none of them.
                client.Operations = map.ContainsKey(client.ClientId) 
                     ? map[client.ClientId].Where(x => x.OperationId != EVNENIAOperationType.LockIn 
                        && x.OperationId != EVNENIAOperationType.LockInProvider).ToList()
                     : new List<EVNENIAClientOperation>();

                // Clients without RemoteId keep the fetched, date-sorted list and skip the merge
                // and re-sort.
                if (client.RemoteId == null)
                    continue;

                client.Operations.AddRange(icds.Where(x => x.ClientId == client.RemoteId).
                    Select(x => new EVNENIAClientOperation() 
                    {
                        RemoteICD = x,
                        OperationId = EVNENIAOperationType.LockIn,
                        Data = x.ICD,
                        Date = x.StartDate
                    }));
                // ProgramId is resolved separately for each provider row through
                // Billing.LockInProviderFacade.GetProgramId.
                client.Operations.AddRange(lockInProviders.Where(x => x.ClientId == client.RemoteId).
                    Select(x => new EVNENIAClientOperation()
                    {
                        RemoteProvider = x,
                        OperationId = EVNENIAOperationType.LockInProvider,
                        Date = x.Date,
                        ProgramId = Billing.LockInProviderFacade.GetProgramId(x.LockInProviderId),
                    }));
                // The list is re-sorted after appending. OrderBy is stable, so entries with equal
                // dates keep the order stored, then ICD, then provider.
                client.Operations = client.Operations.OrderBy(x => x.Date).ToList();
            }
        }
    }
}
