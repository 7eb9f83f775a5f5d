/*
 * Keeps a map of clients keyed by integer local id, filled by LoadClients when an instance is
 * constructed, and answers id lookups from it; static helpers build table names and select
 * statements.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DBMapper;

using TELBELIA.DomainModel.LocalCloud;

namespace TELBELIA.Persistence.Facade.LocalCloud
{
    public abstract partial class BaseClientService
    {
        /// <summary>
        /// Created on first read of OverridedTables; matching uses the default case-sensitive
        /// comparison, so "Clients" is not found.
        /// </summary>
        protected HashSet<string> overridedTables_ = null;
        public virtual HashSet<string> OverridedTables
        {
            get
            {
                if (overridedTables_ == null)
                {
                    overridedTables_ = new HashSet<string>() { "clients", "doctors", "marital", "races", "county", "locations", "transport" };
                }

                return overridedTables_;
            }
        }

        public static string SelectClientsQuery
        {
            get
            {
                return SelectQuery("clients");
            }
        }

        public static string SelectQuery(string table)
        {
            return string.Format("select * from {0}", DBTable(table));
        }

        /// <summary>
        /// Only names in OverridedTables go through DBTable, which returns its argument unchanged,
        /// so both branches yield the input.
        /// </summary>
        public string OverrideTable( string table )
        {
            if (OverridedTables.Contains(table))
                return DBTable(table);

            return table;
        }

        public static string DBTable(string table)
        {
            return table;
        }

        private Dictionary<int, Client> clients_ = new Dictionary<int, Client>();
        protected BaseClientService()
        {
            LoadClients();
        }

        public static BaseClientService Instance { get; set; }
        static bool useCloud_ = false;

        public abstract void ResetCache();

        /// <summary>
        /// Results follow the dictionary's order, not localClientIds; uncached ids are skipped and
        /// repeated ids give one client.
        /// </summary>
        List<Client> GetRemoteClients( List<int> localClientIds )
        {
            return clients_.Where(x => localClientIds.Contains(x.Key)).Select(x => x.Value).ToList();
        }

        public Client GetClient( uint localId )
        {
            return GetClient((int)localId);
        }

        public Client GetClient( int localId )
        {

            // An id not in the cache yields null rather than an exception.
            return clients_.ContainsKey(localId) ? clients_[localId] : null;
        }
    }
}
