/*
 * Caches each client's insurance records under the client's remote id and picks one of them. A
 * record saved through this facade has its SourceDb cleared, and Get prefers such a record over
 * one tagged with the requested database. Save evicts the client's cache entry, so the following
 * Get reloads from storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DBMapper;
using DBMapper.Linq;
using TELBELIA.DomainModel;
using TELBELIA.Persistence;
using TELBELIA.Persistence.Facade.Common;
using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public partial class ClientInsuranceFacade : BaseFacade<ClientInsurance>
    {
        #region All
        /// <summary>
        /// Keyed by remote client id; an entry stays until Reset removes it.
        /// </summary>
        static Dictionary<int, List<ClientInsurance>> all_ = new Dictionary<int, List<ClientInsurance>>();
        static List<ClientInsurance> LoadList(ILocalClient client)
        {
            // A client without a remote id gets an empty list and no query is made.
            if (client == null || client.RemoteId == null) return new List<ClientInsurance>();
            return LoadList(new List<int>() { client.RemoteId.Value });
        }

        #endregion

        #region Private
        static void ApplyTimestamp(ClientInsurance item, string username)
        {
            // An id of zero or less marks a record not yet stored, so only then are the creation
            // fields set.
            if (item.ClientInsuranceId <= 0)
            {
                item.UserCreate = username;
                item.DateCreate = DateTime.Now;
            }
            item.UserUpdate = username;
            item.DateUpdate = DateTime.Now;
        }

        public static void Reset(int clientId)
        {
            all_.Remove(clientId);
        }
        #endregion


        #region Public
        public static ClientInsurance Get(ILocalClient client, string db)
        {
            if (client == null || client.RemoteId == null) return null;
            if (!all_.ContainsKey(client.RemoteId.Value)) all_[client.RemoteId.Value] = LoadList(client);
            // A record with no source database wins; only when none exists is the one from the
            // given database used.
            var item = all_[client.RemoteId.Value].FirstOrDefault(f => f.SourceDb == null);
            if (item == null)
            {
                item = all_[client.RemoteId.Value].FirstOrDefault(f => f.SourceDb == db);
            }
            return item;
        }

        public static void Save(ClientInsurance item, ILocalClient client, string username)
        {
            item.SourceDb = null;
            // The client must have a remote id; reading Value throws otherwise.
            item.ClientId = client.RemoteId.Value;
            ApplyTimestamp(item, username);

            Instance.Save(item);
            Reset(item.ClientId);
        }
        #endregion
    }
}
