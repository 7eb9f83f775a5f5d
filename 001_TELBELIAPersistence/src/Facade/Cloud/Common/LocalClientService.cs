/*
 * Base class for a local client data source: subclasses supply loading, saving and permission
 * lookups, while the shared code works out active client ids from dated activity records and
 * checks permission flags. LocalClientListFilter relies on GetActiveClientIds and on the loaders.
 */
using TELBELIA.DomainModel.Cloud.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public abstract class LocalClientService
    {
        public abstract Dictionary<int, DateTime?[]> LoadRemoteIncomingPackagesStatuses(List<int> remoteClientIds);
        public abstract List<int> GetUserAllowedGroupIds();
        public abstract List<ILocalClient> GetAllClientsExcept(List<int> exceptedClientIds, List<int> groupIds = null);
        public abstract List<ILocalClient> GetSelectedClients(List<int> clientIds, List<int> groupIds = null);
        public abstract List<ILocalClientActivity> GetAllActivities(List<int> clientIds = null);
        public abstract List<string> FindLocalClientsInfo(string medicaid, string ssn);
        public abstract ILocalClient ModifyLocalClient(Client remoteClient, ILocalClient existingClient = null);
        public abstract ClientEditPermission GetClientEditPermissions();
        public abstract bool SaveLocalClient(ILocalClient client);

        public bool IsActiveOnDate(List<ILocalClientActivity> activities, int clientId, DateTime date)
        {
            var localActivities = activities.Where(x => x.ClientId == clientId).ToList();
            // With from and to set to the same date, only the state in effect on that date, or an
            // active record dated exactly then, counts.
            return GetActiveClientIds(localActivities, date, date).Contains(clientId);
        }

        public List<int> GetActiveClientIds(List<ILocalClientActivity> source, DateTime from, DateTime to)
        {
            var result = new List<int>();
            var groups = source.GroupBy(x => x.ClientId);
            foreach (var group in groups)
            {
                // The latest record on or before the start decides first; for example, inactive on
                // day 1 and active on day 10 with a range of days 5 to 20 still counts, because
                // the day 10 record falls inside the range.
                var currentStatus = group.OrderBy(x => x.Date).LastOrDefault(x => x.Date <= from);
                if (currentStatus != null && currentStatus.IsActive)
                    result.Add(group.Key);
                else if (group.Any(x => x.Date >= from && x.Date <= to && x.IsActive))
                    result.Add(group.Key);
            }
            return result;
        }

        public bool HasPermission(ClientEditPermission permission)
        {
            // Any shared bit is enough, so passing combined flags tests for at least one of them,
            // not all.
            return (GetClientEditPermissions() & permission) != 0;
        }

        public bool HasAnyPermission(params ClientEditPermission[] permission)
        {
            var permissions = GetClientEditPermissions();
            // An empty argument list gives false.
            return permission.Any(p => (permissions & p) != 0);
        }
    }
}
