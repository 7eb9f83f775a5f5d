/*
 * Caches pharmacies in memory, keyed by Id: Load reads them all through the shared instance's List
 * call, and GetById then answers from that cache, so Load must run before any lookup.
 */
using System.Collections.Generic;
using DBMapper;
using System.Linq.Expressions;
using TELBELIA.DomainModel.Services;
using TELBELIA.DomainModel.Abstract;
using System.Data;
using TELBELIA.DomainModel.PCS;

namespace TELBELIA.Persistence.PCS
{
    public class PharmacyFacade : BaseFacadeWC<Pharmacy>
    {
        private static PharmacyFacade instance_;

        public static PharmacyFacade Instance
        {
            get
            {
                return instance_ = instance_ ?? new PharmacyFacade();
            }
        }

        private static Dictionary<int, Pharmacy> all_ = null;
        public static void Load(IDbConnection conn)
        {
            if (all_ == null) all_ = new Dictionary<int, Pharmacy>();
            // Clearing on reload drops pharmacies no longer listed; if two share an Id, the later
            // one in the list wins.
            all_.Clear();

            List<Pharmacy> list;
            list = Instance.List(conn,null);
            list.ForEach(c => all_[c.Id] = c);
        }
        public static Pharmacy GetById(int id)
        {
            // Returns null for an unknown id instead of throwing.
            return (all_.ContainsKey(id)) ? all_[id] : null;
        }

    }
}
