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
        static Dictionary<int, List<ClientNurse>> all_ = new Dictionary<int,List<ClientNurse>>();
        public static void Reset(int clientId)
        {
            all_.Remove(clientId);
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
            if (!all_.ContainsKey(client.RemoteId.Value)) all_[client.RemoteId.Value] = LoadList(client, type);
            return all_[client.RemoteId.Value].FirstOrDefault(f => f.Sort == sort);
        }
        #endregion 
    }
}
