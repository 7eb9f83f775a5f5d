/*
 * Keeps one static cache of all clients keyed by id, loaded on first use from the connection
 * passed in. GetById, Clients and ReLoadClient each call init first, so whichever runs first loads
 * the whole table. Reset drops the cache so that the next call reloads it.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.ChildCare;

namespace TELBELIA.Persistence.ChildCare
{
    public class ClientFacade : BaseFacadeWC<Client>
    {
        private static ClientFacade instance_;
        private static Dictionary<uint, Client> clients_;

        public static ClientFacade Instance => instance_ ?? (instance_ = new ClientFacade());

        private static void init(IDbConnection conn)
        {
            if (clients_ == null)
                clients_ = Instance.List(conn).ToDictionary(x => x.Id, x => x);
        }

        public static void Reset()
        {
            clients_ = null;
        }
        
        public static Client GetById(uint id, IDbConnection conn)
        {
            init(conn);

            // An unknown id gives null rather than throwing.
            return clients_.ContainsKey(id) ? clients_[id] : null;
        }

        public static List<Client> Clients(IDbConnection conn)
        {
            init(conn);

            return clients_.Values.ToList();
        }

        public static void ReLoadClient(IDbConnection conn, uint clientId)
        {
            init(conn);

            var q = Instance.Query.Where(x => x.Id == clientId);
            var c = Instance.List(conn, q).FirstOrDefault();

            // If the client is no longer found, the old cached entry is kept rather than removed.
            if (c != null)
            {
                clients_[clientId] = c;
            }
        }
    }
}
