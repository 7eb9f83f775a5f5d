/*
 * Keeps every doctor in a static dictionary keyed by DoctorId, loaded on first use of All or
 * GetById, and serves name-sorted lists and id lookups from it.
 */
using System.Collections.Generic;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;

namespace TELBELIA.Persistence.Facade.Cloud.Common
{
    public class DoctorFacade : BaseFacade<Doctor>
    {
        private static Dictionary<int, Doctor> list_;
        public static void Add(Doctor item)
        {
            // Before the first load this does nothing, since the later full load will include the
            // doctor anyway; afterwards it inserts or replaces by id.
            if (list_ != null)
                list_[item.DoctorId] = item;   
        }
        public static List<Doctor> All
        {
            get
            {
                init();
                return list_.Values.OrderBy(x=>x.Name).ToList();
            }
        }
        static void init()
        {
            if (list_ == null)
                list_ = Instance.List()
                  .ToDictionary(x => x.DoctorId, x => x);
        }
        public static Doctor GetById(int id)
        {
            init();
            return list_.ContainsKey(id) ? list_[id] : null;
        }
    }
}
