/*
 * Caches a client's nurse assignments per pair of remote client id and service type and returns
 * the one at a given sort position. Lists are loaded on first request and Reset drops them for
 * every service type of that client.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DBMapper;
using DBMapper.Linq; 
using TELBELIA.DomainModel;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.DomainModel.Billing;

using TELBELIA.Persistence;
using TELBELIA.Persistence.Facade.Common;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public partial class ClientNurseFacade : BaseFacade<ClientNurse>
    {
        #region All
        /// <summary>
        /// Tuple keys compare by value, so a new tuple with the same id and type finds the cached
        /// list.
        /// </summary>
        static Dictionary<Tuple<int, ServiceType>, List<ClientNurse>> all_ = new Dictionary<Tuple<int, ServiceType>, List<ClientNurse>>();
        public static void Reset(int clientId)
        {
            // Keys are copied to a list first because removing from a dictionary while enumerating
            // its keys throws.
            foreach (var key in all_.Keys.Where(k => k.Item1 == clientId).ToList()) all_.Remove(key);
        }
        static List<ClientNurse> LoadList(ILocalClient client, ServiceType type)
        {
            if (client == null || client.RemoteId == null) return new List<ClientNurse>();
            return LoadList(new List<int>() { client.RemoteId.Value }, type);
        }
        #endregion

        #region Public
        public static void ApplyTimestamp(ClientNurse item, string username)
        {
            // An id of zero or less means a new record, which then also gets creation fields.
            if (item.ClientNurseId <= 0)
            {
                item.UserCreate = username;
                item.DateCreate = DateTime.Now;
            }
            item.UserUpdate = username;
            item.DateUpdate = DateTime.Now;
        }

        public static ClientNurse Get(ILocalClient client, ServiceType type, int sort)
        {
            if (client == null || client.RemoteId == null) return null;
            var key = Tuple.Create(client.RemoteId.Value, type);
            if (!all_.ContainsKey(key)) all_[key] = LoadList(client, type);
            return all_[key].FirstOrDefault(f => f.Sort == sort);
        }
        #endregion 
    }
}
