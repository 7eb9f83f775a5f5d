/*
 * Holds all pharmacies in a static dictionary keyed by PharmacyId, filled by the first call to All
 * or GetById. All returns them sorted by Name, and GetById reads by key.
 */
using System.Collections.Generic;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;
using Pharmacy = TELBELIA.DomainModel.LocalCloud.Pharmacy;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class PharmacyFacade : BaseFacade<Pharmacy>
    {
        private static Dictionary<int, Pharmacy> list_;
        public static void Add(Pharmacy item)
        {
            // Ignored until the cache exists; after that an existing id is overwritten, not
            // duplicated.
            if (list_ != null)
                list_[item.PharmacyId] = item;   
        }
        public static List<Pharmacy> All
        {
            get
            {
                init();
                return list_.Values.OrderBy(x => x.Name).ToList();
            }
        }
        static void init()
        {
            if (list_ == null)
                list_ = Instance.List()
                  .ToDictionary(x => x.PharmacyId, x => x);
        }
        public static Pharmacy GetById(int id)
        {
            init();
            // Unknown ids give null rather than throwing.
            return list_.ContainsKey(id) ? list_[id] : null;

        }
    }
}
