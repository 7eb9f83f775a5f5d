/*
 * Looks up VKDCNurse rows in a list read once through a lazily created facade instance, matching
 * on id and database name.
 */
using System.Collections.Generic;
using System.Linq;
using DBMapper;
using TELBELIA.DomainModel.Cloud.Common;
using TELBELIA.Persistence.Facade.Cloud.Common;

namespace TELBELIA.Persistence.Facade
{
    public class VKDCNurseFacade : BaseReadFacade<VKDCNurse>
    {
        public static VKDCNurse GetById(int? nurseId, string database)
        {
            // A null id short-circuits to null; the lowercase comparison makes database names
            // match regardless of case.
            return nurseId == null ? null : All.FirstOrDefault(x => x.Id == nurseId && x.Db.ToLower() == database.ToLower());
        }
        private static List<VKDCNurse> all_;
        private static List<VKDCNurse> All =>
            all_ ?? (all_ = Instance.List());

        static VKDCNurseFacade instance_;
        protected static VKDCNurseFacade Instance =>
           instance_ ?? (instance_ = new VKDCNurseFacade());
    }
}
