using System.Collections.Generic;
using System.Linq;
using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public partial class RemoteClientFacade
    {
        /// <summary>
        /// Cloud clients by their ids; loads those not cached yet (all of them when forced)
        /// </summary>
        public static List<Client> GetByIds(List<int> remoteIds, bool force = true)
        {
            var load = remoteIds.Where(x => force || !clients_.ContainsKey(x)).Distinct().ToList();

            if (load.Any())
                foreach (var client in Instance.List(Instance.Query.Where(x => load.Contains(x.ClientId))))
                    clients_[client.ClientId] = client;

            return remoteIds.Where(x => clients_.ContainsKey(x)).Select(x => clients_[x]).ToList();
        }
    }
}
